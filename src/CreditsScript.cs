/*
 * Scrolls this object up at 1.5 units per second each frame until its y reaches 84.5.
 */
using UnityEngine;

[System.Serializable]
public class CreditsScript : MonoBehaviour
{
	private Transform t;
	
	public virtual void Start ()
	{
		t = transform;
	}
	
	public virtual void Update ()
	{
		if(t.position.y < 84.5f)
		{
			t.Translate(Vector3.up * 1.5f * Time.deltaTime);
		}
	}
	
	public virtual void Main ()
	{
		
	}
	
}
