/*
 * Ranged enemy that writes the same GameScript.snakeProjectile value as EE23PoisonPlant, so
 * whichever Awake runs last sets it.
 */
using UnityEngine;

[System.Serializable]
public class EE7SnakeSpitter : EnemyRanged {
	override public void Awake () {
		base.SetStats(24,3,.5f,1.2f,GameScript.eLevel,0,20,4);
		if(level>1)GameScript.snakeProjectile = (int)(atk*(level-1)*1.2f);
		else GameScript.snakeProjectile = atk;
	}
	
	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
