/*
 * Blinks the eyes object in a loop that never ends: hidden for 0.1 seconds, shown, then a pause of
 * 3, 4 or 5 whole seconds, since integer Random.Range(3,6) excludes 6.
 */
using UnityEngine;
using System.Collections;

public class blinkScript : MonoBehaviour {
	public GameObject eyes;
		
	IEnumerator Start() {
		int r;
		
		while (true) {
			yield return StartCoroutine(Blink());
			r = Random.Range(3,6);
			yield return new WaitForSeconds(r);
		}
		
	}
	
	IEnumerator Blink() {
		eyes.active = false;
		yield return new WaitForSeconds(0.1f);
		eyes.active = true;
		yield return new WaitForSeconds(0.1f);		
	}
}
