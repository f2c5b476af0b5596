/*
 * Each time it is enabled, plays the achieve clip and deactivates itself one second later.
 */
using UnityEngine;
using System.Collections;

public class Trophyy : MonoBehaviour {
	
	public AudioClip achieve; 

	public void OnEnable () 
	{
		StartCoroutine(Die());
	}
	
	public IEnumerator Die () 
	{
		audio.PlayOneShot(achieve);
		yield return new WaitForSeconds(1);
		active = false;
	}
}
