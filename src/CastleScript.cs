using UnityEngine;
using System.Collections;

public class CastleScript : MonoBehaviour {

	public bool enemyCastle;
	private GameScript gameScript;

	public void Awake ()
	{
		gameScript = (GameScript)GameObject.Find("Main Camera").GetComponent("GameScript");
	}

	// A unit that gets through deals its mana cost to the enemy's HP; an enemy that gets through takes 1 HP.
	public void OnTriggerEnter (Collider c)
	{
		if (enemyCastle && c.gameObject.layer == 9)
		{
			int unit;
			int.TryParse(c.gameObject.name.Substring(1).TrimEnd('S'), out unit);
			gameScript.StartCoroutine(gameScript.DealDamage(gameScript.GetUnitCost(unit)));
			Destroy(c.gameObject);
		}
		else if (!enemyCastle && c.gameObject.layer == 10)
		{
			gameScript.TakeDamage(1);
			Destroy(c.gameObject);
		}
	}

}
