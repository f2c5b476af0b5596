/*
 * Ranged enemy that sets fixed stats with GameScript.eLevel and uses the default damage handling.
 */
using UnityEngine;

[System.Serializable]
public class EE25SpawnPlant : EnemyRanged {
	override public void Awake () {
		base.SetStats(30,0,5,0,GameScript.eLevel,0,20,10);
	}
	
	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
