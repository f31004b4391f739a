/*
 * A wheel that turns counter-clockwise for LEFT or clockwise for RIGHT, then answers the door
 * screen like a button: a matching side moves the puzzle forward and any other resets it.
 */
using UnityEngine;

public class WheelUse : Useable {

	public LeftRightEnum side;
	private DoorScreen rs;
	public Animator wheel;
	public SoundPlayer sp;
	void Start () {
		rs = GameObject.FindGameObjectWithTag("GameController").GetComponent<DoorScreen>();
	}
	
	public override void Use(){
		base.Use();
		if(side==LeftRightEnum.LEFT){
			wheel.Play("RotateCCW");
		}
		if(side==LeftRightEnum.RIGHT){
			wheel.Play("RotateCW");
		}
		if(rs.GetSide() == side){
			rs.Next(true);
		}
		else{
			rs.Reset();
		}
		sp.PlaySound(gameObject,"Wheel");
	}
}
