/*
 * When enabled, plays the levelup clip and blinks level2 off and on ten times in 0.1-second steps,
 * about two seconds in all, then deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class levelel : MonoBehaviour {

	public AudioClip levelup; 
	public GameObject level2;
	
	public void OnEnable () 
	{
		audio.PlayOneShot(levelup);
		StartCoroutine(Fuck());
	}
	
	public IEnumerator Fuck ()
	{
		for (int i = 0; i < 10; i++)
		{
			yield return StartCoroutine(TurnOn());	
		}		
		gameObject.active = false;
	}
	
	public IEnumerator TurnOn ()
	{
		level2.active = false;
		yield return new WaitForSeconds(0.1f);
		level2.active = true;
		yield return new WaitForSeconds(0.1f);
	}
}
