/*
 * Enemy that only passes fixed stats and GameScript.eLevel to SetStats.
 */
using UnityEngine;

[System.Serializable]
public class EE2GoblinElite : EnemyScript {

     	
	override public void Awake () {
		base.SetStats(85,8,.3f,.7f,GameScript.eLevel,.5f,20,1.2f);
	}

	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
