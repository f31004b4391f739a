/*
 * On a Use press, casts a ray usedist units forward from this object and calls Use on any Useable
 * component of the collider it hits.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class PlayerUseCommand : MonoBehaviour {
			
	public float usedist = 2.0f;
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown ("Use")) {
			RaycastHit hit;
			Vector3 fwd = transform.TransformDirection (Vector3.forward);
			if (Physics.Raycast (transform.position, fwd, out hit, usedist)) {
				Useable use = hit.collider.GetComponent<Useable> ();
				if (use != null) {
					use.Use ();
				}
			}
		}
	}
}
