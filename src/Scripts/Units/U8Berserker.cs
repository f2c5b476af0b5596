/*
 * Sets berserker stats and the shared bolt value. Gear flag 8 recolours both axes and adds 5 to
 * the second SetStats argument. bolt is (int)(10 * 2 * 1.2) = 24 at level 3, and 10 at level 1 or
 * 0.
 */
using UnityEngine;

public class U8Berserker : UnitScript {
	
	public GameObject axe1;
	public GameObject axe2;
	public Material dragonAxe;
	
	public override void Awake() {
		int bonus = 0;
		
		if (GameScript.Gear[8] == 1){
			axe1.renderer.material = dragonAxe;
			axe2.renderer.material = dragonAxe;
			bonus = 5;
		}
		
		SetStats(350,90 + bonus,0.3f,1.5f,GameScript.uLevel[8],0.5f);
		
		if (GameScript.uLevel[8] > 1)
			GameScript.bolt = (int) (10 * (GameScript.uLevel[8]-1)*1.2f);
		else
			GameScript.bolt = 10;
	}
}
