/*
 * An indicator light: GoodAnswer turns its material green and plays a blip, and BadAnswer turns it
 * red silently; both depend on Start having fetched the material.
 */
using UnityEngine;

public class OKLight : MonoBehaviour {

	private Renderer rend;
	private Material mat;
	public SoundPlayer sp;
	// Use this for initialization
	void Start () {
		rend = GetComponent<Renderer>();
		mat = rend.material;
	}
	
	public void GoodAnswer(){
		sp.PlaySound(gameObject,"Blip");
		mat.color = Color.green;
	}
	public void BadAnswer(){
		mat.color = Color.red;
	}
}
