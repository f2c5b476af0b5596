using UnityEngine;

// A coin that a fallen enemy drops: it adds its gold to the battle's (1, 2 with the gold doubler) and goes as the
// floating exp does.
[System.Serializable]
public class CoinScript : MonoBehaviour
{
	public virtual void Awake()
	{
		CoinManager.coins += MenuScript.goldDoubler ? 2 : 1;
		// The gold is counted at spawn, so removing the coin 0.7 s later loses nothing.
		Object.Destroy(gameObject, 0.7f);
	}
}
