/*
 * Sets dragoon stats. Gear flag 12 swaps the spear material and adds 4 to the second SetStats
 * argument, so 12 becomes 16.
 */
using UnityEngine;

public class U12Dragoon : UnitScript {
	public GameObject spear;
	public Material dragonSpear;

	public override void Awake() {
		int bonus = 0;
		
		if (GameScript.Gear[12] == 1){
			spear.renderer.material = dragonSpear;
			bonus = 4;
		}
		
		
		SetStats(50,12+bonus,0.3f,1.5f,GameScript.uLevel[12],0.5f);
	}

}
