/*
 * Passes fixed engineer stats and the level from slot 17, which UTurret also reads, to SetStats.
 */
using UnityEngine;

public class U17Engineer : UnitScript {
			
	public override void Awake() {
		
		SetStats(50,12,0.3f,1,GameScript.uLevel[17],0.5f);
	}
}
