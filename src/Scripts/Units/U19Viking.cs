/*
 * Passes fixed viking stats and the level from slot 19 to SetStats.
 */
using UnityEngine;

public class U19Viking  : UnitScript {
			
	public override void Awake() {		
		SetStats(100,24,0.3f,1,GameScript.uLevel[19],0.5f);
	}
}
