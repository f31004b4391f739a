/*
 * Each use plays the sound named by mess through the SoundPlayer on the GameStoryManager object.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class PlaySoundOnUse : Useable
{
	
	public string mess;

	public override void  Use (){
		base.Use();
		GameObject.Find ("GameStoryManager").GetComponent<SoundPlayer>().PlaySound(gameObject,mess);
	}
	
}
