/*
 * First-person controller: each frame, mouse X turns the whole body about the world up axis, mouse
 * Y tilts only the child camera, and the movement axes are rotated into the body's facing and
 * passed to the CharacterController.
 */
using UnityEngine;

public class KeyBoardMove : MonoBehaviour {

	public float movespeed = 2.0f;
	public float lookspeed = 2.0f;
	private CharacterController cc;
	private Vector3 move;
	private Vector3 lookX;
	private Vector3 lookY;
	private Camera cam;
	// Use this for initialization
	void Start () {
		cc = GetComponent<CharacterController>();
		cam = GetComponentInChildren<Camera> ();
		setCursorLock (true);

	}
	
	// Update is called once per frame
	void Update () {
		lookX.Set(0.0f, Input.GetAxis("Mouse X"), 0.0f);
		// Negated so that moving the mouse up pitches the camera up.
		lookY.Set(-Input.GetAxis("Mouse Y"), 0.0f, 0.0f);
		lookX *= lookspeed;
		lookY *= lookspeed;
		this.transform.Rotate(lookX,Space.World);
		cam.transform.Rotate (lookY);
		move = new Vector3 (Input.GetAxis ("Horizontal"), 0.0f, Input.GetAxis ("Vertical"));
		move = transform.rotation *move;
		move *= movespeed;
		cc.SimpleMove (move);

	}
	public void setCursorLock (bool lockon){
		if (lockon) {
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		} else {
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}
	}
}
