/*
 * Places this object at a random row and column, spawns green there, and after 2 seconds spawns
 * green again plus one enemy prefab chosen by a roll, then destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SeedScript : MonoBehaviour
{
		public GameObject green;
		
		private	Transform t;
		private	int plantRoll;
	
	public virtual IEnumerator Start ()
	{
		
		// The roll is 0 to 19. Values 0 to 11 (12 in 20) give E21, 12 to 15 (4 in 20) give E25,
		// and 16 to 19 (4 in 20) give E23.
		plantRoll = Random.Range(0, 20);
		t = transform;
		int row = GetRow(Random.Range(0, 3));
		// The int range gives columns -2 to 6.
		int column = Random.Range(-2,7);
		
		// The row is used for both y and z, so each lane also sits at its own depth.
		t.position = new Vector3(column, row, row);
		
		Instantiate(green, transform.position, Quaternion.Euler(0, 180, 180));
		
		if(plantRoll < 12)
		{
			yield return new WaitForSeconds(2);
			Instantiate(green, transform.position, Quaternion.Euler(0,180,180));
			Instantiate(Resources.Load("E/E21"), t.position, Quaternion.Euler(0,180,180));
			
			Destroy(gameObject);
		}
		
		else if(plantRoll < 16)
		{
			yield return new WaitForSeconds(2);
			Instantiate(green, transform.position, Quaternion.Euler(0,180,180));
			Instantiate(Resources.Load("E/E25"), t.position, Quaternion.Euler(0,180,180));
			Destroy(gameObject);
		}
		
		else
		{
			yield return new WaitForSeconds(2);
			Instantiate(green, transform.position, Quaternion.Euler(0,180,180));
			Instantiate(Resources.Load("E/E23"), t.position, Quaternion.Euler(0,180,180));
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Maps lane 0 to -2 and lane 1 to 0; every other lane, including 2, maps to 2.
	/// </summary>
	public virtual int GetRow(int lane)
	{
		if(lane == 0)
		{
			return -2;
		}
		
		else if(lane == 1)
		{
			return 0;
		}
		
		return 2;
	}
		
	public virtual void Main ()
	{
		
	}
		
}
