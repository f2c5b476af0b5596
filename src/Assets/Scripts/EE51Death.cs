/*
 * Enemy whose Awake also sets the shared GameScript.fireSlash value to 7 times eLevel, so eLevel 3
 * gives 21.
 */
using UnityEngine;

[System.Serializable]
public class EE51Death : EnemyScript {

	override public void Awake () {
		base.SetStats(300,6,.3f,.4f,GameScript.eLevel,0,50,2);
		GameScript.fireSlash = 7 * GameScript.eLevel;
	}

	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}
}
