/*
 * Sets paladin stats and the shared beam value, which is 90 times the level, for example 180 at
 * level 2.
 */
using UnityEngine;

public class U9Paladin : UnitScript {
	/// <summary>
	/// The field is public, so without the gear flag it keeps whatever value it was serialized
	/// with.
	/// </summary>
	public int bonus;
	public GameObject sword;
	public Material lightBringer;
	
	public override void Awake() {
		
		if (GameScript.Gear[9] == 1){
			sword.renderer.material = lightBringer;
			bonus = 5;
		}
		
		SetStats(450,50 + bonus,0.3f,0.9f,GameScript.uLevel[9],0.5f);
		
		GameScript.beam = 90 * GameScript.uLevel[9];
	}

}
