using UnityEngine;
using System.Collections;

[System.Serializable]
public class SeedScript : MonoBehaviour
{
		public GameObject green;
		
		private	Transform t;
		private	int num;
	
	public virtual IEnumerator Start ()
	{
		
		num = Random.Range(0, 20);
		t = transform;
		int row = GetColumn(Random.Range(0, 3));
		int column = Random.Range(-2,7);
		
		t.position = new Vector3(column, row, row);
		
		Instantiate(green, transform.position, Quaternion.Euler(0, 180, 180));
		
		if(num < 12)
		{
			yield return new WaitForSeconds(2);
			Instantiate(green, transform.position, Quaternion.Euler(0,180,180));
			Instantiate(Resources.Load("E/E21"), t.position, Quaternion.Euler(0,180,180));
			
			Destroy(gameObject);
		}
		
		else if(num < 16)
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
	
	public virtual int GetColumn(int a)
	{
		if(a == 0)
		{
			return -2;
		}
		
		else if(a == 1)
		{
			return 0;
		}
		
		return 2;
	}
		
	public virtual void Main ()
	{
		
	}
		
}
