using UnityEngine;

// A treasure chest in a lane (GameScript.GenerateChests): the unit that reaches it opens it, the battle counts it
// (GameScript.chests, which the win adds to the chests found) and it goes.
[System.Serializable]
public class ChestScript : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider c)
	{
		// Only layer 9 colliders (units) open the chest; any other trigger leaves it in place.
		if (c.gameObject.layer == 9)
		{
			GameScript.chests++;
			Object.Destroy(gameObject);
		}
	}
}
