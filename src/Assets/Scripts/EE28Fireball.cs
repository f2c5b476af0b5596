/*
 * Enemy whose killing hit places the explode object at its position before the base damage is
 * applied.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EE28Fireball : EnemyScript {

	public GameObject explode;

	override public void Awake () {
		base.SetStats(50,4,.3f,1,GameScript.eLevel,0,10,1);
		StartCoroutine(InitializeBomb());
	}

	/// <summary>
	/// Half a second after Awake, sets the shared GameScript.explode value to atk times 10, so an
	/// atk of 4 gives 40.
	/// </summary>
	virtual public IEnumerator InitializeBomb () {
		yield return new WaitForSeconds(.5f);
		GameScript.explode = atk*10;
	}

	override public void TakeDamage (int dmg) {
		if(hp > 0 && hp - dmg < 1) {
			Object.Instantiate(explode,t.position,Quaternion.Euler(0,180,180));
			base.TakeDamage(dmg);
		} else {
			base.TakeDamage(dmg);
		}
	}

}
