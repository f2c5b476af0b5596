/*
 * Enemy that only passes fixed stats and GameScript.eLevel to SetStats.
 */
using UnityEngine;

[System.Serializable]
public class EE26GrandTree : EnemyScript {

	override public void Awake () {
		base.SetStats(1500,5,.3f,.4f,GameScript.eLevel,0,50,2);
	}

	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
