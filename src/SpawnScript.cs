/*
 * Drives enemy spawning. Start picks a loop by MenuScript.curGameMode: modes 0 and 1 repeat Spawn,
 * which places one enemy for the current environment, and other modes repeat Arena, which runs
 * seven-enemy waves. Both loops wait the shared static delay w between spawns. Sporadic runs
 * alongside and, when the stored "fT" value is above 4, keeps lowering w for random stretches and
 * then raising it again. The per-environment methods roll weighted random numbers to choose a
 * prefab index and a lane, and SpawnEnemy creates it. The fields num, lane, mode and counter are
 * scratch state shared by those methods, so the mode set in one call shapes the calls after it.
 */
using UnityEngine;
using System.Collections;

public class SpawnScript : MonoBehaviour
{
	public AudioClip waveAudio; 
	public TextMesh txtWave;
	bool spawning = true;	
	int num = 0;
	int lane = 0;
	/// <summary>
	/// Table choice for the environment spawners: 0 means pick again, 1 or 2 selects the first
	/// table, and 3 selects the second. Random.Range with ints excludes its upper bound, so
	/// Range(1, 4) yields 1 to 3.
	/// </summary>
	int mode = 0;
	/// <summary>
	/// Counts SpawnUnderworld calls since its last mode re-pick.
	/// </summary>
	int counter = 0;
	public static int wave = 0;
	/// <summary>
	/// Best wave loaded from the PlayerPrefs key "hAL". A milestone wave shows gotT only when it
	/// beats this value.
	/// </summary>
	int highestWave = 0;
	public GameObject gotT;
	/// <summary>
	/// Seconds to wait after each spawn. Start, IncreaseRate, Arena and Spawn all change it, so
	/// IncreaseRate's temporary dips overlap with the wave loop's own adjustments.
	/// </summary>
	public static float w = 4.5f;

	public IEnumerator Start ()
	{
		// Replaces the initializer's 4.5 before any spawning. The arena branch lowers it further
		// to 3.5.
		w = 4;
		highestWave = PlayerPrefs.GetInt("hAL");
		spawning = true;
		wave = 1;
		// Started without waiting, so rate changes run alongside the spawn loop below.
		StartCoroutine(Sporadic());
        if(MenuScript.curGameMode == 0 || MenuScript.curGameMode == 1)
		{			
			while (spawning)
			{
				// Yielding on the nested coroutine makes each Spawn, one enemy plus its wait,
				// finish before the next starts.
				yield return StartCoroutine(Spawn());
			}
		}			
		else
		{	
		w = 3.5f;
			while (spawning)
			{
				yield return StartCoroutine(Arena());
			}
		}	
	}
	
	/// <summary>
	/// Runs only when the stored "fT" value is 5 or more. Otherwise it ends at once and only the
	/// spawn loops change w.
	/// </summary>
	public IEnumerator Sporadic ()
	{
	int i = PlayerPrefs.GetInt("fT");
	if(i > 4)
	{
	while(true)
	{ 
		yield return StartCoroutine(IncreaseRate());
	}
	}
	}
	/// <summary>
	/// Waits 4 to 17 seconds, then shortens w by a step that depends on its current size and
	/// restores it later. For example, w = 4 drops to 2.5 for 5 to 11 seconds and then returns to
	/// 4. The restore adds the step back rather than resetting w, so changes made by other code in
	/// the meantime are kept.
	/// </summary>
	public IEnumerator IncreaseRate ()
	{
	int rand = Random.Range(4, 18);
		yield return new WaitForSeconds(rand);
		
		if (w > 3)
		{	
			w -= 1.5f;
			int rande = Random.Range(5, 12);
			yield return new WaitForSeconds(rande);	
			w += 1.5f;
		}
		else if (w > 1.5f)
		{	
			w -= 0.3f;
			int rand2 = Random.Range(5, 8);
			yield return new WaitForSeconds(rand2);	
			w += 0.3f;
		}
		else
		{
			// At 1.5 or below, w is pinned to 1 for five seconds and then set to 2.5, whatever it
			// was before.
			w = 1;
			yield return new WaitForSeconds(5);	
			w = 2.5f;
		}
	}
	
	/// <summary>
	/// Runs one wave while health is positive. It spawns seven enemies from a single environment
	/// table, waiting w after each, then advances wave, checks milestones and retunes w.
	/// </summary>
	public IEnumerator Arena ()
	{
		if (GameScript.health > 0)
		{
			// At the end of each wave w is left at 1, so a new wave normally resets it to 2.8
			// here, and the next check trims it to 2.7.
			if (w <= 1)
			{
				w = 2.8f;
			}		
			if (w > 2)
			{
				w -= 0.1f;
			}
			// Announces the wave by playing the clip, showing txtWave, replaying its animation and
			// writing the current number.
			audio.PlayOneShot(waveAudio);	
			txtWave.gameObject.active = true;
			txtWave.gameObject.animation.Play();			
			txtWave.text = "Wave: " + wave;
			// Range(0, 5) gives 0 to 4, so one environment is used for the whole wave. Its table
			// keeps the mode chosen on its first call.
			int enemy = Random.Range(0, 5); 		
			for (int i = 0; i < 7; i++)
			{
				switch(enemy)
				{
				case 0: 
					SpawnGrass();
					break;
				case 1: 
					SpawnMarsh();
					break;
				case 2: 
					SpawnForest();
					break;
				case 3: 
					SpawnBridge();
					break;
				case 4: 
					SpawnCave();
					break;
				}	
				yield return new  WaitForSeconds(w);
			}
			// The increment comes before the milestone checks, so the wave-10 check fires when the
			// ninth wave finishes.
			wave++;
			w = 1;
			
			//get trophies
			if (wave == 250)
			{
				// Milestone popups appear only when the new wave number is above the stored best.
				if (wave > highestWave)
				{
					gotT.active = true;
				}
			}
			
			if (wave == 100)
			{
				if (wave > highestWave)
				{
					gotT.active = true;
					// Wave 100 also stores the flag "uL14".
					PlayerPrefs.SetInt("uL14", 1);							
				}
			}
			
			if (wave == 50)
			{
				if (wave > highestWave)
				{
					gotT.active = true;
				}
			}
			
			if (wave == 10)
			{
				if (wave > highestWave)
				{
					gotT.active = true;
				}	
			}			
			
			// No yield happens after w is set to 1, so the else branch sets 1.9 here. That value
			// passes the next wave's checks unchanged, so the wave after each multiple of 5 uses
			// 1.9-second gaps instead of 2.7.
			if (wave % 5 == 0)
			{
				GameScript.eLevel++;
				if (w > 1.3f)
				{
					w -= 0.2f;				
				}
				else
				{
					w = 1.9f;
				}
			}
			
			if (w > 2)
			{
				w -= 0.03f;
			}			
			
			// Clearing mode makes the next wave's spawner pick a fresh table.
			mode = 0;		
		}
	}

	/// <summary>
	/// Spawns one enemy for GameScript.environment, then waits w. Environment values without a case
	/// spawn nothing but still wait.
	/// </summary>
	public IEnumerator Spawn ()
	{
		
		// Stops the gap from staying at 1.1 seconds or below. For example, IncreaseRate's w = 1
		// becomes 2.5 on the next spawn.
		if (w <= 1.1f)
		{
			w = 2.5f;
		}
		switch (GameScript.environment)
		{
		case 0: 
			SpawnGrass();
			break;
		case 1: 
			SpawnMarsh();
			break;
		case 2: 
			SpawnForest();
			break;
		case 3: 
			SpawnBridge();
			break;
		case 4: 
			SpawnCave();
			break;
		case 7: 
			SpawnUnderworld();
			break;
		case 9: 
			SpawnIce();
			break;
		case 96: 
			SpawnTut4();
			break;			
		case 97: 
			SpawnTut3();
			break;
		case 98: 
			SpawnTut2();
			break;
		case 99: 
			SpawnTutorial();
			break;
		}	
		yield return new  WaitForSeconds(w);
	}

	/// <summary>
	/// Loads the prefab "E/E" plus the index from Resources on every call and places it at the lane
	/// point, rotated 180 degrees about y and z.
	/// </summary>
	public void SpawnEnemy (int enemy, int lane)
	{
		Instantiate(Resources.Load("E/E" + enemy), Lane(lane), Quaternion.Euler(0, 180, 180));
	}

	/// <summary>
	/// Lanes 0 to 2 are rows at x = 10, stepping y and z by 2 each. Lane 3 sits nearer, at x = 3.
	/// Any other value returns the zero vector.
	/// </summary>
	public Vector3 Lane (int lane)
	{
		Vector3 position = new Vector3();
		switch (lane)
		{
		case 0: 
			position = new Vector3(10, 2, 2);
			break;
		case 1: 
			position = new Vector3(10, 0, 0);
			break;
		case 2: 
			position = new Vector3(10, -2, -2);
			break;
		case 3: 
			position = new Vector3(3, 0, 0);
			break;		
		}
		
		return position;
	}

	public void Horde ()
	{
	}
	/// <summary>
	/// Rolls 0 to 49 and a lane from 0 to 2. The odds are 40/50 for E10, 6/50 for E12 and 4/50 for
	/// E14.
	/// </summary>
	public void SpawnTut2()
	{
		num = Random.Range(0, 50);
		lane = Random.Range(0, 3);
		if (num < 40)
		{
			SpawnEnemy(10, lane);	
		}
		else if (num < 46)
		{
			SpawnEnemy(12, lane);	
		}
		else
		{
			SpawnEnemy(14, lane);				
		}
	}
	public void SpawnTut3()
	{
		num = Random.Range(0, 50);
		lane = Random.Range(0, 3);
		if (num < 43)
		{
			SpawnEnemy(30, lane);	
		}
		else if (num < 46)
		{
			SpawnEnemy(32, lane);	
		}
		else
		{
			SpawnEnemy(34, lane);				
		}
	}
	public void SpawnTut4()
	{
		num = Random.Range(0, 50);
		lane = Random.Range(0, 3);
		if (num < 43)
		{
			SpawnEnemy(37, lane);	
		}
		else if (num < 46)
		{
			SpawnEnemy(38, lane);	
		}
		else
		{
			SpawnEnemy(41, lane);				
		}
	}
	/// <summary>
	/// The odds are 35/50 for E1, 10/50 for E2 and 5/50 for E5.
	/// </summary>
	public void SpawnTutorial()
	{
		num = Random.Range(0, 50);
		lane = Random.Range(0, 3);
		if (num < 35)
		{
			SpawnEnemy(1, lane);	
		}
		else if (num < 45)
		{
			SpawnEnemy(2, lane);	
		}
		else
		{
			SpawnEnemy(5, lane);				
		}
	}
	/// <summary>
	/// Rolls 0 to 99. The odds are 40% for E54, 25% for E53 and 33% for E52, with 98 giving E55 and
	/// 99 giving E56.
	/// </summary>
	public void SpawnIce()
	{
		num = Random.Range(0, 100);
		lane = Random.Range(0, 3);
		if (num < 40)
		{
			SpawnEnemy(54, lane);	
		}
		else if (num < 65)
		{
			SpawnEnemy(53, lane);	
		}
		else if (num < 98)
		{
			SpawnEnemy(52, lane);	
		}
		else if (num == 98)
		{
			SpawnEnemy(55, lane);				
		}
		else if (num == 99)
		{
			SpawnEnemy(56, lane);				
		}
	}
	/// <summary>
	/// Only Arena and SpawnUnderworld reset mode, so outside arena waves the first pick holds, and
	/// two picks in three use the first table. The first table gives 35/50 for E1, 5/50 for E2,
	/// 8/50 for E5 and 2/50 for E8.
	/// </summary>
	public void SpawnGrass()
	{
		if (mode == 0)
		{
			mode = Random.Range(1, 4);
		}
		if (mode < 3)
		{
			num = Random.Range(0, 50);
			lane = Random.Range(0, 3);
			if (num < 35)
			{
				SpawnEnemy(1, lane);	
			}
			else if (num < 40)
			{
				SpawnEnemy(2, lane);	
			}
			else if (num < 48)
			{
				SpawnEnemy(5, lane);	
			}
			else
			{
				SpawnEnemy(8, lane);				
			}
		}
		else
		{
			num = Random.Range(0, 50);
			lane = Random.Range(0, 3);
			// The second table gives 35/50 for E3, 4/50 for E7, 4/50 for E4, 5/50 for E6 and 2/50
			// for E9.
			if (num < 35)
			{
				SpawnEnemy(3, lane);	
			}
			else if (num < 39)
			{
				SpawnEnemy(7, lane);	
			}
			else if (num < 43)
			{
				SpawnEnemy(4, lane);	
			}	
			else if (num < 48)
			{
				SpawnEnemy(6, lane);	
			}	
			else
			{
				SpawnEnemy(9, lane);	
			}
		}
	}

	/// <summary>
	/// Uses the same mode and odds pattern as SpawnGrass, with marsh prefab indices.
	/// </summary>
	public void SpawnMarsh ()
	{
		if (mode == 0)
		{
			mode = Random.Range(1, 4);
		}
		if (mode < 3)
		{
			num = Random.Range(0, 50);
			lane = Random.Range(0, 3);
			if (num < 35)
			{
				SpawnEnemy(11, lane);	
			}
			else if (num < 40)
			{
				SpawnEnemy(12, lane);	
			}
			else if (num < 48)
			{
				SpawnEnemy(14, lane);	
			}
			else
			{
				SpawnEnemy(18, lane);				
			}
		}
		else
		{
			num = Random.Range(0, 50);
			lane = Random.Range(0, 3);
			if (num < 35)
			{
				SpawnEnemy(10, lane);	
			}
			else if (num < 39)
			{
				SpawnEnemy(15, lane);	
			}
			else if (num < 43)
			{
				SpawnEnemy(13, lane);	
			}
			else if (num < 48)
			{
				SpawnEnemy(16, lane);	
			}
			else
			{
				SpawnEnemy(17, lane);	
			}
			
		}
	}
	/// <summary>
	/// Uses the same percentage split as SpawnIce.
	/// </summary>
	public void SpawnForest()
	{
		num = Random.Range(0, 100);
		lane = Random.Range(0, 3);
		if (num < 40)
		{
			SpawnEnemy(19, lane);	
		}
		else if (num < 65)
		{
			SpawnEnemy(20, lane);	
		}
		else if (num < 98)
		{
			SpawnEnemy(22, lane);	
		}
		else if (num == 98)
		{
			SpawnEnemy(26, lane);	
		}
		else if (num == 99)
		{
			SpawnEnemy(27, lane);	
		}

	}
	/// <summary>
	/// Uses the same mode and odds pattern as SpawnGrass, with bridge indices.
	/// </summary>
	public void SpawnBridge()
	{
		if (mode == 0)
		{
			mode = Random.Range(1, 4);
		}
		if (mode < 3)
		{
			num = Random.Range(0, 50);
			lane = Random.Range(0, 3);
			if (num < 35)
			{
				SpawnEnemy(30, lane);	
			}
			else if (num < 40)
			{
				SpawnEnemy(31, lane);	
			}
			else if (num < 48)
			{
				SpawnEnemy(32, lane);	
			}
			else 
			{
				SpawnEnemy(35, lane);				
			}
		}
		else
		{
			num = Random.Range(0, 50);
			lane = Random.Range(0, 3);
			if (num < 35)
			{
				SpawnEnemy(29, lane);	
			}
			else if (num < 39)
			{
				SpawnEnemy(28, lane);	
			}
			else if (num < 43)
			{
				SpawnEnemy(33, lane);	
			}
			else if (num < 48)
			{
				SpawnEnemy(34, lane);	
			}
			else 
			{
				SpawnEnemy(34, lane);						
			}
		}
	}
	/// <summary>
	/// Uses the same mode and odds pattern as SpawnGrass, with cave indices.
	/// </summary>
	public void SpawnCave()
	{
		if (mode == 0)
		{
			mode = Random.Range(1, 4);
		}
		if (mode < 3)
		{
			num = Random.Range(0, 50);
			lane = Random.Range(0, 3);
			if (num < 35)
			{
				SpawnEnemy(37, lane);	
			}
			else if (num < 40)
			{
				SpawnEnemy(38, lane);	
			}
			else if (num < 48)
			{
				SpawnEnemy(41, lane);	
			}
			else 
			{
				SpawnEnemy(44, lane);				
			}
		}
		else
		{
			num = Random.Range(0, 50);
			lane = Random.Range(0, 3);
			if (num < 35)
			{
				SpawnEnemy(39, lane);	
			}
			else if (num < 39)
			{
				SpawnEnemy(40, lane);	
			}
			else if (num < 43)
			{
				SpawnEnemy(43, lane);	
			}
			else if (num < 48)
			{
				SpawnEnemy(42, lane);	
			}
			else 
			{
				SpawnEnemy(44, lane);						
			}
		}
	}
	public void SpawnUnderworld()
	{
		if (mode == 0)
		{
			mode = Random.Range(1, 4);
		}
		// Once counter passes 10, this call clears mode, so case 0 picks a new mode and spawns
		// nothing, although Spawn still waits. Counter then resumes at 1, so later cycles run 10
		// spawns between re-picks.
		if (counter > 10)
		{
			mode = 0;
			counter = 0;
		}
		switch (mode)
		{
		case 0:
			mode = Random.Range(1, 4);
			break;
		case 1:
			// Each table rolls 0 to 59, giving 45/60 for its main enemy, 13/60 for a second enemy
			// and 2/60 for E51.
			num = Random.Range(0, 60);
			lane = Random.Range(0, 3);
			if (num < 45)
			{
				SpawnEnemy(48, lane);	
			}
			else if (num < 58)
			{
				SpawnEnemy(49, lane);	
			}
			else 
			{
				SpawnEnemy(51, lane);						
			}
			break;
		case 2:
			num = Random.Range(0, 60);
			lane = Random.Range(0, 3);
			if (num < 45)
			{
				SpawnEnemy(45, lane);	
			}
			else if (num < 58)
			{
				SpawnEnemy(47, lane);	
			}
			else 
			{
				SpawnEnemy(51, lane);						
			}
		break;
		case 3:
			num = Random.Range(0, 60);
			lane = Random.Range(0, 3);
			if (num < 45)
			{
				SpawnEnemy(50, lane);	
			}
			else if (num < 58)
			{
				SpawnEnemy(46, lane);	
			}
			else 
			{
				SpawnEnemy(51, lane);						
			}
			break;
		}
		counter++;
	}

}
