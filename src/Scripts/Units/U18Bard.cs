/*
 * Passes bard stats with zero attack and the level from slot 18 to SetStats.
 */
using UnityEngine;

public class U18Bard  : UnitScript {
			
	public override void Awake() {
		
		SetStats(50,0,0.3f,0.4f,GameScript.uLevel[18],0.5f);
	}
}
