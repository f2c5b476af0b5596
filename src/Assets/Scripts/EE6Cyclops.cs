/*
 * Melee enemy that only passes fixed stats and GameScript.eLevel to SetStats.
 */
using UnityEngine;

[System.Serializable]
public class EE6Cyclops : EnemyScript {

     	
	override public void Awake () {
		base.SetStats(300,6,.3f,.5f,GameScript.eLevel,1.5f,20,2);
	}

	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
