/*
 * Drifts the object upward at 30 units per second for about 0.1 seconds after Start, then leaves
 * it where it stopped.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LetterScript : MonoBehaviour 
{
 	private Transform t;
 	private bool done = false;
	
	public IEnumerator Start ()
	{
		t = transform;
		yield return new WaitForSeconds(0.1f);
		done = true;
	}

	public void Update ()
	{
		if(!done) t.Translate(Vector3.up * 30 * Time.deltaTime);
	}
	
	public void Main (){}
}
