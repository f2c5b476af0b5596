/*
 * Plays the music clip once whenever a collider enters its trigger.
 */
using UnityEngine;

public class musicScript : MonoBehaviour 
{
	public AudioClip music;

	public void OnTriggerEnter()
	{
		audio.PlayOneShot(music);
	}
}
