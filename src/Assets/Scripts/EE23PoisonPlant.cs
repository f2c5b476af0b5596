/*
 * Ranged enemy that, after SetStats, writes the shared GameScript.snakeProjectile value, which
 * EE7SnakeSpitter also writes, so the last Awake to run sets it.
 */
using UnityEngine;

[System.Serializable]
public class EE23PoisonPlant : EnemyRanged {
	override public void Awake () {
		base.SetStats(24,3,.5f,0,GameScript.eLevel,0,20,4);
		if(level>1)GameScript.snakeProjectile = (int)(atk*(level-1)*1.2f);
		else GameScript.snakeProjectile = atk;
	}
	
	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
