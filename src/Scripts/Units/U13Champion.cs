/*
 * Sets champion stats and the shared championSlash value. For example, level 3 gives (int)(240 * 2
 * * 1.2) = 576, and level 1 or 0 gives 240.
 */
using UnityEngine;

public class U13Champion : UnitScript {
			
	public override void Awake() {
		
		SetStats(650,100,0.3f,1,GameScript.uLevel[13],0.5f);
		
		if (GameScript.uLevel[13] > 1)
			GameScript.championSlash = (int)(240 * (GameScript.uLevel[13]-1) * 1.2f);
		else
			GameScript.championSlash = 240;
	}
}
