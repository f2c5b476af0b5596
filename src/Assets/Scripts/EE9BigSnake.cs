/*
 * Enemy that passes fixed stats with GameScript.eLevel to SetStats and uses the default damage
 * handling.
 */
using UnityEngine;

[System.Serializable]
public class EE9BigSnake : EnemyScript {
	public GameObject poison;

	override public void Awake () {
		base.SetStats(400,4,.3f,1,GameScript.eLevel,0,10,2);
	}

	override public void TakeDamage (int dmg) {
		base.TakeDamage(dmg);
	}

}
