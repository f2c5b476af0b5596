/*
 * Sets warrior stats. Gear flag 1 swaps the shield material and raises the first SetStats argument
 * from 50 to 55.
 */
using UnityEngine;

public class U1Warrior : UnitScript {
	public GameObject shield;
	public Material mithrilShield;
	
	public override void Awake() {
		int bonus = 0;
		
		if (GameScript.Gear[1] == 1){
			shield.renderer.material = mithrilShield;
			bonus = 5;
		}
		
		SetStats(50+ bonus,12,0.3f,1,GameScript.uLevel[1],0.5f);

	}
}
