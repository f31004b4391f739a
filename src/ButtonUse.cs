/*
 * A wall button that answers the door screen's current prompt: pressing the button whose side
 * matches moves the puzzle forward, and pressing the other one resets all progress.
 */
using UnityEngine;


public enum LeftRightEnum{LEFT,RIGHT};

public class ButtonUse : Useable {

	public LeftRightEnum side;
	private DoorScreen rs;
	public SoundPlayer sp;

	// Use this for initialization
	void Start () {
		rs = GameObject.FindGameObjectWithTag("GameController").GetComponent<DoorScreen>();
	}
	
	public override void Use(){
		base.Use ();
		if(rs.GetSide() == side){
			rs.Next(true);
		}
		else{
			rs.Reset();
		}
		sp.PlaySound(gameObject,"Button");
	}
}
