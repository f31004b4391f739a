/*
 * A usable object that is picked up into the hand on one use and thrown on the next.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class PickUp : Useable
{
	private Transform hand;
	private Transform cam;
	private Rigidbody rb;
	private bool picked;
	
	// Use this for initialization
	void Start (){
		rb = GetComponent<Rigidbody> ();
		hand = GameObject.Find ("Hand").transform;
		cam = GameObject.FindGameObjectWithTag ("MainCamera").transform;
	}
	
	public override void  Use (){
		base.Use();
		if (!picked) {
			rb.isKinematic = true;
			gameObject.transform.SetParent (hand);
			gameObject.transform.localPosition = Vector3.zero;
			// Looks at the camera position mirrored through the object, so it faces straight away
			// from the viewer.
			gameObject.transform.LookAt (2 * gameObject.transform.position - cam.position);
			picked = true;
		}
		else {
			// Unparenting and turning physics back on must come before the push, which is a force
			// of 1000 along the camera parent's forward direction.
			gameObject.transform.parent = null;
			rb.isKinematic = false;
			rb.AddForce(cam.parent.transform.rotation * Vector3.forward *1000.0f);
			picked = false;
		}
	}


}
