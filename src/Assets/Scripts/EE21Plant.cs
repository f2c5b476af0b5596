/*
 * Enemy that sets fixed stats with GameScript.eLevel and uses the default damage handling.
 */
using UnityEngine;

[System.Serializable]
public class EE21Plant : EnemyScript {

     	
	override public void Awake () {
		base.SetStats(50,4,.3f,0,GameScript.eLevel,0,10,1);
	}

	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
