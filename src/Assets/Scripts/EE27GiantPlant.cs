/*
 * Enemy that sets fixed stats with GameScript.eLevel and uses the default damage handling.
 */
using UnityEngine;

[System.Serializable]
public class EE27GiantPlant : EnemyScript {

	override public void Awake () {
		base.SetStats(260,80,.3f,0,GameScript.eLevel,1,50,2);
	}

	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
