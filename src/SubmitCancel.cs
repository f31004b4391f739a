/*
 * A panel button that checks or clears the typed time. With confirm set, text matching the entry
 * in times at the door screen's place index counts as a correct answer and anything else resets
 * the puzzles. Both cases, and a button without confirm, clear the text.
 */
using UnityEngine;

public class SubmitCancel : Useable {

	private string[] times = new string[]{"0100","1600","1100","0800","1900","0000","0500","1700","1800","2000"};
	public TextMesh time;
	private DoorScreen rs;
	public SoundPlayer sp;
	public bool confirm = true;
	
	// Use this for initialization
	void Start () {
		rs = GameObject.FindGameObjectWithTag("GameController").GetComponent<DoorScreen>();
	}

	public override void Use(){
		base.Use();
		sp.PlaySound(gameObject,"Button");
		if(confirm){
			if(time.text == times[rs.GetTime()]){
				rs.Next(true);
				time.text = string.Empty;
			}
			else{
				rs.Reset ();
				time.text = string.Empty;
			}
		}
		else{
			time.text = string.Empty;

		}
	}
	
}
