/*
 * A digit key that appends its own child label to the shared time display; Start clears that
 * display first.
 */
using UnityEngine;

public class TimeInput : Useable {

	public TextMesh time;
	private TextMesh num;
	public SoundPlayer sp;
	// Use this for initialization
	void Start () {
		num = GetComponentInChildren<TextMesh>();
		time.text = string.Empty;
	}

	public override void Use(){
		base.Use();
		sp.PlaySound(gameObject,"Button");
		time.text += num.text;
	}
}
