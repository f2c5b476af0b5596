/*
 * Steps the core object's texture offset right by 0.25 three times, waiting w seconds after each
 * step, then destroys this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Animate2Script : MonoBehaviour 
{
	public float w;
	public GameObject core;
	private Renderer r;
	
	public virtual IEnumerator Start () 
	{
		r = core.renderer;
		
		for(int i = 0; i < 3; i++)
		{
			r.material.mainTextureOffset = new Vector2(r.material.mainTextureOffset.x + 0.25f, r.material.mainTextureOffset.y);
			yield return new WaitForSeconds(w);
		}
		
		Destroy(gameObject);
	}
	
	public virtual void Main ()
	{
		
	}
	
}
