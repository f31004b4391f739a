/*
 * Sets the Open flag on this object's Animator; Open and Close depend on Start having cached the
 * Animator first.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {
	private Animator anim;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	
	}
	public void Open (){
		anim.SetBool("Open",true);
	}
	public void Close (){
		anim.SetBool("Open",false);
	}

}
