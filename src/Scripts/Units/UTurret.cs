/*
 * Stationary ranged unit with a 15-second lifetime. Awake starts the Die timer, plays enterAudio
 * and sets cannonBall damage. Die then replaces the turret with a fresh U/U17 prefab.
 */
using UnityEngine;
using System.Collections;

public class UTurret : UnitRanged {
	
	public void Awake() {
		StartCoroutine(Die());
		atk = 9;
		audio.PlayOneShot(enterAudio);
		SetStats(10,atk,0.5f,0,GameScript.uLevel[17],0,5);
		
		// At level 2 with bonusATK 1, cannonBall is (int)(9 * 1 * 1.2) = 10.
		if (level > 1)
			GameScript.cannonBall = (int) (atk*(GameScript.uLevel[17]-1)*1.2f*GameScript.bonusATK);
		else
			GameScript.cannonBall = (int) (atk*GameScript.bonusATK);
		
		speed = 0;
		

	}

	public override void TakeDamage(int dmg){
		base.TakeDamage(dmg);
	}
	
	public virtual IEnumerator Die(){
		
		yield return new WaitForSeconds(15);
		
		GameObject u;		
		
		Instantiate(Resources.Load("P1"),t.position,Quaternion.Euler(0,180,180));
		
		u = (GameObject) Instantiate(Resources.Load("U/U17"),t.position,Quaternion.Euler(0,180,180));
		
		// Overwrites the "(Clone)" suffix that Unity adds to instantiated objects.
		u.name = "U17";
		
		Destroy(gameObject);	
	}
	
}
