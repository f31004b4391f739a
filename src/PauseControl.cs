/*
 * Toggles pause on the Cancel button by switching player movement, the use ray, the cursor lock
 * and the two canvases together.
 */
using UnityEngine;

public class PauseControl : MonoBehaviour {

	public GameObject player;
	public Canvas pausecanvas;
	public Canvas normal;

	private bool paused;

	void Update(){
		if (Input.GetButtonDown ("Cancel")) {
			// These calls read paused before it flips, so pausing passes false to disable them and
			// unpausing passes true.
			player.GetComponent<KeyBoardMove>().setCursorLock(paused);
			player.GetComponent<KeyBoardMove>().enabled = paused;
			player.GetComponentInChildren<PlayerUseCommand>().enabled = paused;
			normal.gameObject.SetActive(paused);
			paused = !paused;
			pausecanvas.gameObject.SetActive(paused);
		}
	}
	public void SetPause(bool p){
		paused = p;
	}

}
