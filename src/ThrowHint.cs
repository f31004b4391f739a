/*
 * Spawns the hint prefab at the current puzzle type's index just beside the printer and plays a
 * paper sound.
 */
using UnityEngine;

public class ThrowHint : Useable {

	public GameObject[] Hints;
	public DoorScreen rs;
	public Transform printer;
	public SoundPlayer sp;
	public override void Use(){
		base.Use ();
		Instantiate (Hints [rs.GetPuzzle ()], printer.position + new Vector3 (0.3f,0,0),transform.rotation);
		sp.PlaySound(gameObject,"Paper");
	}
}
