/*
 * Enemy that starts an endless loop in Awake. Every 12 seconds the loop plays the roar sound,
 * places the roar object at the enemy, and spawns two "E/E12" enemies at x = 10.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class EE18BigTurtle : EnemyScript {
	public GameObject roar;
	public AudioClip roarAudio;

	override public void Awake () {
		base.SetStats(800,8,.3f,.6f,GameScript.eLevel,0,50,2);
		StartCoroutine(Roaring());
	}

	virtual public IEnumerator Roaring() {
		while(true){
			// Each pass waits for the whole SpawnShell coroutine, so spawn cycles never overlap.
			yield return StartCoroutine(SpawnShell());
		}
	}

	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}

	virtual public IEnumerator SpawnShell() {
		yield return new WaitForSeconds(3);
		audio.PlayOneShot(roarAudio);
		Object.Instantiate(roar,t.position,Quaternion.Euler(0, 180, 180));
		// Random.Range(-1,2) gives -1, 0 or 1, so the row is -2, 0 or 2, and both spawns can land
		// in the same row.
		var rnd = Random.Range (-1,2) * 2;
		Object.Instantiate(Resources.Load("E/E12"),new Vector3(10,rnd,rnd),Quaternion.Euler(0, 180, 180));
		rnd = Random.Range (-1,2) * 2;
		Object.Instantiate(Resources.Load("E/E12"),new Vector3(10,rnd,rnd),Quaternion.Euler(0, 180, 180));
		yield return new WaitForSeconds(9);
	}
	
}
