/*
 * Sets monk stats. Gear flag 7 swaps the body material and raises the sixth SetStats argument from
 * 2 to 3.
 */
using UnityEngine;

public class U7Monk : UnitScript {
	public GameObject body;
	public Material blackBelt;

	public override void Awake() {
		int bonus = 0;
		
		if (GameScript.Gear[7] == 1){
			body.renderer.material = blackBelt;
			bonus = 1;
		}
		
		SetStats(100,12,0.3f,1,GameScript.uLevel[7],2 + bonus);
		
	}
}
