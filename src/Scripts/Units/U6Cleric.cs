/*
 * Sets cleric stats and the shared heal amount from base attack 3, or 5 with gear. For example,
 * level 2 with bonusATK 1 gives (int)(3 * 1 * 1.2) = 3.
 */
using UnityEngine;

public class U6Cleric : UnitRanged {
	public GameObject staff;
	public Material holyStaff;
	LayerMask allyMask = 512;
	
	public void Awake() {
		int bonus = 0;
		if (GameScript.Gear[6] == 1){
			staff.renderer.material = holyStaff;
			bonus = 2;
		}
		
		SetStats(20,3+ bonus,0.3f,1.5f,GameScript.uLevel[6],0,4);
		
		
		// Replaces the default mask of 1024, so Fight's raycast looks for objects on layer 9
		// instead of layer 10.
		layerMask = allyMask;
		
		if (level > 1)
			GameScript.heal = (int) (atk*(level-1)*1.2f*GameScript.bonusATK);
		else
			GameScript.heal = (int) (atk*GameScript.bonusATK);	
	}
	
	public override void TakeDamage(int dmg){
		base.TakeDamage(dmg);
		
	}
	
}
