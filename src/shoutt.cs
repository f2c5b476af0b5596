/*
 * Steps the material's texture offset by 0.25 along x four times, 0.1 seconds apart, then
 * deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class shoutt : MonoBehaviour {
	
	Renderer r;

	public IEnumerator Start () 
	{
		r = renderer;
		for (int i = 0; i < 4; i++)
		{
			r.material.mainTextureOffset = new Vector2(r.material.mainTextureOffset.x + 0.25f, r.material.mainTextureOffset.y);
			yield return new WaitForSeconds(0.1f);
			
		}
		active = false;
	}

}
