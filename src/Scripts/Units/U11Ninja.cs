/*
 * Sets ninja stats and the shared shuriken damage. For example, level 2 gives (int)(15 * 2 * 1.2)
 * = 36, and level 1 or 0 gives 15.
 */
using UnityEngine;

public class U11Ninja  : UnitRanged{
	
	public void Awake() {
		
		SetStats(20,19,0.5f,1,GameScript.uLevel[11],0,5);

		if (GameScript.uLevel[11] > 1)
			GameScript.shurikenDmg = (int) (15 * GameScript.uLevel[11] * 1.2f);
		else
			GameScript.shurikenDmg = 15;
	}
	
	public override void TakeDamage(int dmg){
		base.TakeDamage(dmg);
		
	}
	
	
}
