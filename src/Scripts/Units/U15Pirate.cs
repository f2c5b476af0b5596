/*
 * Sets pirate stats and the shared bomb damage, then starts a bomb-drop loop from Awake that never
 * ends. At level 3 with bonusATK 1, bomb is (int)(18 * 2 * 1.2) = 43.
 */
using UnityEngine;
using System.Collections;

public class U15Pirate : UnitScript {
	public GameObject bomb;
	public AudioClip pop;
	
	public override void Awake() {
		
		SetStats(50,6,0.3f,1.2f,GameScript.uLevel[15],0.5f);
		
		if (GameScript.uLevel[15] > 1)
			GameScript.bomb = (int) (18 * ( GameScript.uLevel[15] - 1) * 1.2f * GameScript.bonusATK);
		else
			GameScript.bomb = (int) (18 * GameScript.bonusATK);
		
		StartCoroutine(Create());
	}
	
	IEnumerator Create(){
		// Integer Random.Range(0,5) returns 0 to 4, so the first drop waits 0, 0.5, 1, 1.5 or 2
		// seconds.
		float r = Random.Range(0,5);
		r = r * 0.5f;
		yield return new WaitForSeconds(r);	
		while(true)	
			yield return StartCoroutine(DropBomb());
		
	}
	
	IEnumerator DropBomb(){
		
		audio.PlayOneShot(pop);
		@base.animation.Play("a");
		
		Instantiate(bomb,t.position,Quaternion.Euler(0,180,180));
		
		yield return new WaitForSeconds(0.3f);
		
		@base.animation.Play("r");
		
		// Each drop cycle lasts 3.3 seconds: 0.3 seconds in the attack animation plus this pause.
		yield return new WaitForSeconds(3);		
	}
}
