/*
 * Sets wizard stats and the shared fireballDmg from base attack 13, so level 2 with bonusATK 1
 * gives (int)(13 * 1 * 1.2) = 15. Gear flag 4 here only changes the staff look; UnitRanged.Fight
 * reads the same flag to fire the special object.
 */
using UnityEngine;

public class U4Wizard  : UnitRanged {
	public GameObject staff;
	public Material iceStaff;
	
	public void Awake() {
		if (GameScript.Gear[4] == 1)
			staff.renderer.material = iceStaff;
		
		SetStats(20,13,0.5f,0.9f,GameScript.uLevel[4],0,5);	
		
		if (level > 1)
			GameScript.fireballDmg = (int) (atk*(level-1)*1.2f*GameScript.bonusATK);
		else
			GameScript.fireballDmg = (int) (atk*GameScript.bonusATK);
	}
	
	public override void TakeDamage(int dmg){
		base.TakeDamage(dmg);
	}
}
