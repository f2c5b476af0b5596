/*
 * Melee enemy that only passes fixed stats and GameScript.eLevel to SetStats.
 */
using UnityEngine;

[System.Serializable]
public class EE19Rat : EnemyScript {

     	
	override public void Awake () {
		base.SetStats(25,3,.3f,1.2f,GameScript.eLevel,0,10,1);
	}

	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
