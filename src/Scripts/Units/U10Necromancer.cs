/*
 * Sets up a ranged unit: gear flag 10 swaps the staff material, then the base stats go to
 * UnitRanged.SetStats with knockback 0 and range 5.
 */
using UnityEngine;

public class U10Necromancer  : UnitRanged {
	public GameObject staff;
	public Material scythe;
	
	public void Awake() {
		if (GameScript.Gear[10] == 1)
			staff.renderer.material = scythe;
		
		SetStats(50,20,2,0.9f,GameScript.uLevel[10],0,5);	
	}
	
	public override void TakeDamage(int dmg){
		base.TakeDamage(dmg);
	}
	
}
