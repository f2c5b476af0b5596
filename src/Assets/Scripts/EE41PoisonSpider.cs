/*
 * Ranged enemy whose Awake also sets the shared GameScript.spiderProjectile value from atk and the
 * current level.
 */
using UnityEngine;

[System.Serializable]
public class EE41PoisonSpider : EnemyRanged {
	override public void Awake () {
		base.SetStats(24,2,.5f,.9f,GameScript.eLevel,0,20,5);
		// For example, atk 10 at level 3 gives (int)(10 * 2 * 1.2) = 24.
		if(level>1)GameScript.spiderProjectile = (int)(atk*(level-1)*1.2f);
		else GameScript.spiderProjectile = atk;
	}
	
	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
