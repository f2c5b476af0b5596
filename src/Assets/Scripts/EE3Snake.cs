/*
 * Melee enemy that only passes fixed stats and GameScript.eLevel to SetStats.
 */
using UnityEngine;

[System.Serializable]
public class EE3Snake : EnemyScript {

     	
	override public void Awake () {
		base.SetStats(40,4,.3f,1.5f,GameScript.eLevel,0,10,1);
	}

	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
