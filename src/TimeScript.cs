/*
 * Counts elapsed seconds in the static time field, ticking once per second while isPlaying. After
 * each wait, a time at or below zero with health remaining calls GameScript.Lose, stops the loop,
 * disables the spawner and plays the "exit" animation.
 */
using UnityEngine;
using System.Collections;

public class TimeScript : MonoBehaviour {
	
	public static int time; 
	public GameObject spawner;
	public TextMesh txtTime;
	public GameObject enemyBar;
	public static bool isPlaying;
	private GameScript gameScript;

	public void Awake () 
	{
		isPlaying = true;
		// Finds GameScript on the object named "Main Camera".
		gameScript = (GameScript)GameObject.Find("Main Camera").GetComponent("GameScript");
		time = 0;
	}
	
	public IEnumerator Start ()
	{
		while (isPlaying)
		{
			yield return StartCoroutine(Tick());
		}
	}

	public IEnumerator Tick ()
	{
		time++;
		yield return new WaitForSeconds(1); 
		
		if (time <= 0)
		{
			if (GameScript.health > 0)
			{
				gameScript.Lose();
				isPlaying = false;
				spawner.active = false;
				enemyBar.animation.Play("exit");
			}
		}
	}

}
