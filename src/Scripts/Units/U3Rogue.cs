/*
 * Melee unit that dodges one hit in three, because Random.Range(0,3) returns 0, 1 or 2 and only 0
 * dodges. On a dodge, the damage is dropped entirely and a marker object spawns.
 */
using UnityEngine;
using System.Collections;

public class U3Rogue : UnitScript {
	public GameObject dodgeObject;
	
	public override void Awake() {
		SetStats(60,30,0.3f,1.4f,GameScript.uLevel[3],0.3f);
	}
	
	public override void TakeDamage(int dmg){
		int r = Random.Range(0,3);
		
		if (r == 0)
			StartCoroutine(Dodge());
		else
			base.TakeDamage(dmg);
	}
	
	/// <summary>
	/// Steps 0.1 along negative x every 0.01 seconds until it is one unit from the start, about ten
	/// steps.
	/// </summary>
	public virtual IEnumerator Dodge(){
		float t0 = t.position.x - 1;
		
		Instantiate(dodgeObject,t.position,Quaternion.Euler(0,180,180));
		
		while(t.position.x > t0){
			t.position = new Vector3(t.position.x - 0.1f, t.position.y, t.position.z);
			yield return new WaitForSeconds(0.01f);	
		}
		
	}
}
