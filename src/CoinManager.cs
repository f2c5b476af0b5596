/*
 * Loads the coin count saved under key "c" into a shared static field.
 */
using UnityEngine;
using System.Collections;

public class CoinManager : MonoBehaviour {

	public static int coins;

	public virtual void Awake ()
	{
		coins = PlayerPrefs.GetInt("c");
	}

}
