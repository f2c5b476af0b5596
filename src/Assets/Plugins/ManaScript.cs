/*
 * Grows a shared static mana count by one point every w seconds in an endless coroutine loop.
 * After each point it refreshes the text and shows or hides four lock overlays on the unit
 * buttons, depending on whether mana covers each unit's price from GetCost. The active bar picks
 * which four team slots the overlays stand for. A separate shade is hidden once mana reaches the
 * boost cap.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ManaScript : MonoBehaviour 
{
	[System.NonSerialized]
 	public static int mana;
 	
 	[System.NonSerialized]
 	public static int bonusMana;
 	
 	[System.NonSerialized]
 	public static float w = 0.5f;
 	
	public GameObject shade;
 	public TextMesh txtMana;
 	public GameObject[] block = new GameObject[4];
 	public GameObject[] icon = new GameObject[8];
 	
 	private int banditCost = 10;
 	private bool playing = true;
 	
	public IEnumerator Start () 
	{
		// Each point of the stored "i6" value takes 0.05 s off the interval, so a value of 2 gives
		// 0.4 s per mana.
		w = 0.5f - PlayerPrefs.GetInt("i6") * 0.05f; //0.5f == start
		if(GameScript.Gear[2] > 0) banditCost = 7;//10==start
		
		// bonusMana is added once, on top of whatever the static mana already holds.
		mana += bonusMana;
		while(playing) yield return StartCoroutine(AddMana());
	}

	public IEnumerator AddMana () 
	{
 		mana++;
 		BlockCheck();
 		
 		txtMana.text = "" + mana;
 		yield return new WaitForSeconds(w);
 	}

 	public void BlockCheck ()
 	{
		// Bar 0 ties blocks 0–3 to Team[0..3] and icons 0–3, and bar 1 ties them to Team[4..7] and
		// icons 4–7. Any other value leaves the blocks untouched.
		int bar = GameScript.curBar;
		if(bar == 0)
		{
			if(mana >= GetCost(MenuScript.Team[0])) 
			{
				// The icon animation plays only when a slot goes from blocked to affordable, not
				// on every tick while it stays affordable.
				if(block[0].active)
				{
					block[0].active = false;
					icon[0].animation.Play();
				}
			}
			else block[0].active = true;
			
			if(mana >= GetCost(MenuScript.Team[1])) 
			{
				if(block[1].active)
				{
					block[1].active = false;
					icon[1].animation.Play();
				}
			}
			else block[1].active = true;
			
			if(mana >= GetCost(MenuScript.Team[2])) 
			{
				if(block[2].active)
				{
					block[2].active = false;
					icon[2].animation.Play();
				}
			}
			else block[2].active = true;
			
			if(mana >= GetCost(MenuScript.Team[3])) 
			{
				if(block[3].active)
				{
					block[3].active = false;
					icon[3].animation.Play();
				}
			}
			else block[3].active = true;
		}
		else if(bar == 1)
		{
			if(mana >= GetCost(MenuScript.Team[4])) 
			{
				if(block[0].active)
				{
					block[0].active = false;
					icon[4].animation.Play();
				}
			}
			else block[0].active = true;
			
			if(mana >= GetCost(MenuScript.Team[5])) 
			{
				if(block[1].active)
				{
					block[1].active = false;
					icon[5].animation.Play();
				}
			}
			else block[1].active = true;
			
			if(mana >= GetCost(MenuScript.Team[6])) 
			{
				if(block[2].active)
				{
					block[2].active = false;
					icon[6].animation.Play();
				}
			}
			else block[2].active = true;
			
			if(mana >= GetCost(MenuScript.Team[7])) 
			{
				if(block[3].active)
				{
					block[3].active = false;
					icon[7].animation.Play();
				}
			}
			else block[3].active = true;
		}
		
		// The shade hides only when mana has reached boostCap and boostCap is below 321.
		if(mana >= GameScript.boostCap && GameScript.boostCap < 321) shade.active = false;
		else shade.active = true;
 	}

 	public int GetCost (int unit)
 	{
 		int returnValue = 0;
		// Unit IDs outside 1–19 keep the default cost of 0, so any mana of zero or more counts as
		// enough for them.
		switch(unit)
		{
			case 1:
				returnValue = 5;
				break;	
			case 2:
				returnValue = 10;
				break;	
			case 3:
				// This is 10 by default, or 7 when Gear[2] is above zero at Start.
				returnValue = banditCost;
				break;	
			case 4:
				returnValue = 20;
				break;	
			case 5:
				returnValue = 20;
				break;
			case 6:
				returnValue = 15;
				break;
			case 7:
				returnValue = 10;
				break;
			case 8:
				returnValue = 40;
				break;
			case 9:
				returnValue = 40;
				break;
			case 10:
				returnValue = 60;
				break;
			case 11:
				returnValue = 20;
				break;
			case 12:
				returnValue = 5;
				break;
			case 13:
				returnValue = 80;
				break;
			case 14:
				returnValue = 20;
				break;
			case 15:
				returnValue = 10;
				break;
			case 16:
				returnValue = 15;
				break;
			case 17:
				returnValue = 15;
				break;
			case 18:
				returnValue = 5;
				break;
			case 19:
				returnValue = 10;
				break;
		}
		
		return returnValue;
 	}

	public void Main () {}
}
