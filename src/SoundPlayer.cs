/*
 * A central sound dispatcher that also drives a small story. PlaySound picks a clip by message
 * name: a random clip for sources tagged RandomSound, and clips in sequence otherwise. Some
 * messages also change state. When every door clip has played, trap is set, and Update then
 * disables the computer's collider and enables the door screen. After the finished door puzzle
 * clears trap, using the rug grants keys, and using the door with keys calls Win.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class SoundPlayer : MonoBehaviour {
	public AudioClip[] button;
	public AudioClip[] plant_ouch;
	public AudioClip[] paper;
	public AudioClip[] wheel;
	public AudioClip[] bed;
	public AudioClip[] door;
	public AudioClip[] wasd;
	public AudioClip[] use;
	public AudioClip[] ef;
	public AudioClip[] pc;
	public AudioClip[] rug;
	public AudioClip[] ahss;
	public AudioClip[] p_keys;
	public AudioClip plant_first;
	public AudioClip doorbang;
	public AudioClip doorslide;
	public AudioClip blip;
	public AudioClip key;

	public AudioClip trump;
	public GameObject comp;

	/// <summary>
	/// Set when the last door clip plays and cleared by DoorScreen once the final door is open;
	/// while set, the rug is silent and the door plays key prompts.
	/// </summary>
	public bool trap;
	private bool haskeys;
	public DoorScreen rs;
	public Canvas win;
	public GameObject player;
	/// <summary>
	/// Positions for clips played in sequence; each wraps to 0 when it reaches its array length,
	/// except i_door, which stops at door.Length.
	/// </summary>
	private int i_bed;
	private int i_door;
	private int i_wasd;
	private int i_use;
	private int i_ef;
	private int i_pc;
	private int i_rug;
	private int i_ahss;
	private int i_keys;
	void Update () {
		// Runs every frame while trap is set, keeping the computer's collider off and the door
		// screen enabled.
		if (trap) {
			comp.GetComponent<Collider>().enabled = false;
			rs.enabled =true;
		}
	}

	/// <summary>
	/// Ends play: shows the win canvas, frees the cursor, disables movement, the use ray and
	/// pausing, then plays the trump clip at the player.
	/// </summary>
	private void Win(){
		win.gameObject.SetActive (true);
		player.GetComponent<KeyBoardMove>().setCursorLock(false);
		player.GetComponent<KeyBoardMove>().enabled = false;
		player.GetComponentInChildren<PlayerUseCommand>().enabled = false;
		GetComponent<PauseControl>().enabled = false;
		AudioSource.PlayClipAtPoint (trump, player.transform.position);
	}

	public void PlaySound(GameObject source,string msg){
		// Sources tagged RandomSound get a random clip from the matching array; a Plant source
		// moves to this branch after its first use.
		if(source.tag == "RandomSound"){
			if(msg == "Button"){
				AudioSource.PlayClipAtPoint(button[Random.Range(0,button.Length)],source.transform.position);
			}
			if(msg == "Plant"){
				// The plant complaint plays at the player's position, not the plant's.
				AudioSource.PlayClipAtPoint(plant_ouch[Random.Range(0,plant_ouch.Length)],player.transform.position);
			}
			if(msg == "Wheel"){
				AudioSource.PlayClipAtPoint(wheel[Random.Range(0,wheel.Length)],source.transform.position);;
			}
			if(msg == "Paper"){
				AudioSource.PlayClipAtPoint(paper[Random.Range(0,paper.Length)],source.transform.position);
			}
		}
		else{
			// The rug cycles its clips only while trap is off, and gives the key clip once, after
			// all door clips have played.
			if(msg == "Rug"){
				if(!trap){
					if(i_rug>=rug.Length){
						i_rug = 0;
					}
					AudioSource.PlayClipAtPoint(rug[i_rug],player.transform.position);
					i_rug++;
				}
				if(!haskeys&&!trap&&i_door>=door.Length){
					AudioSource.PlayClipAtPoint(key,player.transform.position);
					haskeys = true;
				}
			}
			if(msg == "WASD"){
				// Wrapping before playing keeps the index in range: with three clips, uses play 0,
				// 1, 2, 0, 1 and so on.
				if(i_wasd>=wasd.Length){
					i_wasd = 0;
				}
				AudioSource.PlayClipAtPoint(wasd[i_wasd],player.transform.position);
				i_wasd++;
			}
			if(msg == "EF"){
				if(i_ef>=ef.Length){
					i_ef = 0;
				}
				AudioSource.PlayClipAtPoint(ef[i_ef],player.transform.position);
				i_ef++;
			}
			if(msg == "Bed"){
				if(i_bed>=bed.Length){
					i_bed = 0;
				}
				AudioSource.PlayClipAtPoint(bed[i_bed],player.transform.position);
				i_bed++;
			}
			if(msg == "Inter"){
				if(i_use>=use.Length){
					i_use = 0;
				}
				AudioSource.PlayClipAtPoint(use[i_use],player.transform.position);
				i_use++;
			}
			if(msg == "PC"){
				if(i_pc>=pc.Length){
					i_pc = 0;
				}
				AudioSource.PlayClipAtPoint(pc[i_pc],player.transform.position);
				i_pc++;
			}
			if(msg == "AHSS"){
				if(i_ahss>=ahss.Length){
					i_ahss = 0;
				}
				AudioSource.PlayClipAtPoint(ahss[i_ahss],player.transform.position);
				i_ahss++;
			}
			// The door plays its clips in order until the last one sets trap; after that it cycles
			// the key prompts while there are no keys, and calls Win once there are.
			if(msg =="Door"){
				if(!trap&& !haskeys &&i_door != door.Length){
					AudioSource.PlayClipAtPoint(door[i_door],player.transform.position);
					i_door++;
					if(i_door == door.Length){
						trap = true;
					}
				}
				else if(!haskeys){
					if(i_keys>=p_keys.Length){
						i_keys = 0;
					}
					AudioSource.PlayClipAtPoint(p_keys[i_keys],player.transform.position);
					i_keys++;
				}
				else{
					Win();
				}

			}
			// The first plant use plays a single clip and retags the source, so later uses take
			// the random branch.
			if(msg == "Plant"){
				AudioSource.PlayClipAtPoint(plant_first,player.transform.position);
				source.tag= "RandomSound";
			}
			if(msg == "Bang"){
				AudioSource.PlayClipAtPoint(doorbang,source.transform.position);
			}
			if(msg == "Slide"){
				AudioSource.PlayClipAtPoint(doorslide,source.transform.position);
			}
			if(msg == "Blip"){
				AudioSource.PlayClipAtPoint(blip,source.transform.position);
			}
		}
	}


}
