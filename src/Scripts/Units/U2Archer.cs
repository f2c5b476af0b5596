/*
 * Sets archer stats and the shared arrowDmg. A set gear flag swaps the bow material and raises
 * base attack from 9 to 11, so level 2 with bonusATK 1 gives (int)(11 * 1 * 1.2) = 13.
 */
using UnityEngine;

public class U2Archer  : UnitRanged {
	public GameObject bow;
	public Material elvishBow;
	
	public void Awake() {
		if (GameScript.Gear[3] == 1){
			bow.renderer.material = elvishBow;
			atk = 11;
		}
		else
			atk = 9;
		
		SetStats(10,atk,0.5f,0.9f,GameScript.uLevel[2],0,5);
		
		if (level > 1)
			GameScript.arrowDmg = (int) (atk*(level-1)*1.2f*GameScript.bonusATK);
		else
			GameScript.arrowDmg = (int) (atk*GameScript.bonusATK);

	}

	public override void TakeDamage(int dmg){
		base.TakeDamage(dmg);
	}
	
}
