/*
 * Passes skeleton stats to SetStats, using level slot 10, the same slot as U10Necromancer.
 */
using UnityEngine;

public class USkeleton : UnitScript {
			
	public override void Awake() {
		
		SetStats(50,12,0.3f,1,GameScript.uLevel[10],0);
	}

}
