using UnityEngine;

// The enemies' shots: ProjectileScript's mirror. A shot flies down its lane towards the player's castle and goes
// when it meets a unit (layer 9), which takes the damage by the shot's layer or tag.
[System.Serializable]
public class EnemyProjectileScript : MonoBehaviour
{
	private Transform t;

	public virtual void Awake()
	{
		// Cached once so Update does not fetch the transform every frame.
		t = transform;
	}

	public virtual void Update()
	{
		// Flies 10 units a second along its own left axis, independent of frame rate.
		t.Translate(Vector3.left * 10 * Time.deltaTime);
	}

	public virtual void OnTriggerEnter(Collider c)
	{
		// Any other trigger leaves the shot flying.
		if (c.gameObject.layer == 9)
			Object.Destroy(gameObject);
	}
}
