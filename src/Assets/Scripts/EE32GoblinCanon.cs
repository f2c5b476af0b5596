/*
 * Ranged enemy whose Awake also sets the shared GameScript.canonProjectile value from atk and
 * level.
 */
using UnityEngine;

[System.Serializable]
public class EE32GoblinCanon : EnemyRanged {
	override public void Awake () {
		base.SetStats(70,3,.5f,.7f,GameScript.eLevel,0,20,5);
		if(level>1)GameScript.canonProjectile = (int)(atk*(level-1)*1.2f);
		else GameScript.canonProjectile = atk;
	}

	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
