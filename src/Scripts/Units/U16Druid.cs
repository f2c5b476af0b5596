/*
 * Fixes druid base attack at 3 before SetStats. druidDmg reads level after SetStats has set it, so
 * level 3 with bonusATK 1 gives (int)(3 * 2 * 1.2) = 7.
 */
using UnityEngine;

public class U16Druid  : UnitRanged {
	
	public void Awake() {
		atk = 3;
		SetStats(10,atk,0.5f,0.9f,GameScript.uLevel[16],0,5);	
		
		if (level > 1)
			GameScript.druidDmg = (int) (atk*(GameScript.uLevel[16]-1)*1.2f*GameScript.bonusATK);
		else
			GameScript.druidDmg = (int) (atk*GameScript.bonusATK);
	}
	
	public override void TakeDamage(int dmg){
		base.TakeDamage(dmg);
	}
}
