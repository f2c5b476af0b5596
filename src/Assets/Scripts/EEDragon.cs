/*
 * Ranged enemy that sets GameScript.dragonProjectile from atk and level and runs a startup
 * animation sequence.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EEDragon : EnemyRanged {
	override public void Awake () {
		// StartCoroutine runs up to the first yield at once, so the "s" clip starts before
		// SetStats.
		StartCoroutine(InitializeDragon());
		base.SetStats(900,5,1,.4f,GameScript.eLevel,0,50,4);
		if(level>1)GameScript.dragonProjectile = (int)(atk*(level-1)*1.2f);
		else GameScript.dragonProjectile = atk;
	}
	
	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}

	virtual public IEnumerator InitializeDragon () {
		animation.Play("s");
		animation["s"].speed = .5f;
		// After 0.75 s, the clip crossfades to "r". The "a" speed is set only so that later plays
		// of "a" use it.
		yield return new WaitForSeconds(.75f );
		animation["r"].speed = .8f;
		animation.CrossFade("r");
		animation["a"].speed = 1.5f;
	}
}
