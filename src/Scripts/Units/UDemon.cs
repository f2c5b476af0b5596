/*
 * Passes demon stats to SetStats, using level slot 10, the same slot as U10Necromancer.
 */
using UnityEngine;

public class UDemon : UnitScript {
			
	public override void Awake() {
		
		SetStats(65,13,0.3f,1.5f,GameScript.uLevel[10],0);
	}
}
