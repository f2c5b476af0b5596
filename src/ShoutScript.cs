/*
 * Moves its object along local +x at 9 units per second and destroys it after 2 seconds.
 */
using UnityEngine;

public class ShoutScript : MonoBehaviour {
	private Transform t; 

	public void Start () 
	{
		t = transform;
		Destroy(gameObject, 2);
	}
	
	public void Update () 
	{
		t.Translate(Vector3.left * -9 * Time.deltaTime);
	}
	
}
