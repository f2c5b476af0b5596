/*
 * Ranged enemy whose Awake also sets the shared GameScript.archerProjectile value from atk and the
 * current level.
 */
using UnityEngine;

[System.Serializable]
public class EE5GoblinArcher : EnemyRanged {
	override public void Awake () {
		base.SetStats(24,3,.5f,.8f,GameScript.eLevel,0,20,4);
		// For example, atk 5 at level 2 gives (int)(5 * 1 * 1.2) = 6.
		if(level>1)GameScript.archerProjectile = (int)(atk*(level-1)*1.2f);
		else GameScript.archerProjectile = atk;
	}

	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
