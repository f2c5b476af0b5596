/*
 * Drifts its object down 2 units per second and destroys it after 0.7 seconds.
 */
using UnityEngine;

public class exptext : MonoBehaviour {
	
	int speed = 2;
	private Transform t; 
	
	
	public void Awake()
	{
		t = transform;
		Destroy(gameObject, 0.7f);	
	}
	
	public void Update () 
	{
		t.Translate(Vector3.up * -speed * Time.deltaTime);
	}

}
