/*
 * Passes fixed gladiator stats and the level from slot 14 to SetStats.
 */
using UnityEngine;

public class U14Gladiator : UnitScript {
			
	public override void Awake() {		
		SetStats(110,85,0.3f,1.2f,GameScript.uLevel[14],0.5f);
	}
}
