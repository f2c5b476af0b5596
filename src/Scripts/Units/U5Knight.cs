/*
 * Sets knight stats. When sword gear is set, it adds 3 to the second SetStats argument and starts
 * a texture scroll that never ends.
 */
using UnityEngine;
using System.Collections;

public class U5Knight : UnitScript {
	public GameObject sword;
	public Material fireSword;

	public override void Awake() {
		int bonus = 0;
		
		if (GameScript.Gear[5] == 1){
			bonus = 3;
			sword.renderer.material = fireSword;
			StartCoroutine(AnimateSword());
		}
		
		SetStats(220,48 + bonus,0.3f,1,GameScript.uLevel[5],1.2f);
		
		
	}
	
	/// <summary>
	/// Moves the texture offset 0.25 every 0.1 seconds, a full texture width every four steps, and
	/// runs until the object is destroyed or disabled.
	/// </summary>
	public virtual IEnumerator AnimateSword(){
		while(true){
			Vector2 offset = sword.renderer.material.mainTextureOffset;
			offset.x += 0.25f;
			sword.renderer.material.mainTextureOffset = offset;
			yield return new WaitForSeconds(0.1f);
		}
	}


}
