/*
 * Enemy that sets fixed stats with GameScript.eLevel and uses the default damage handling.
 */
using UnityEngine;

[System.Serializable]
public class EE8Ogre : EnemyScript {

	override public void Awake () {
		base.SetStats(600,10,.3f,.4f,GameScript.eLevel,2,50,1.5f);
	}

	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
