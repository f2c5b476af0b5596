/*
 * Melee enemy that only passes fixed stats and GameScript.eLevel to SetStats.
 */
using UnityEngine;

[System.Serializable]
public class EE1GoblinWarrior : EnemyScript {

     	
	override public void Awake () {
		base.SetStats(50,4,.3f,1,GameScript.eLevel,0,10,1);
	}

	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
