/*
 * Base for anything the player's use ray can trigger; Use does nothing unless a subclass overrides
 * it.
 */
using UnityEngine;

public class Useable : MonoBehaviour {

	public virtual void Use(){
	}
}
