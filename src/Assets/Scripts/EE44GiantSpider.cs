/*
 * Enemy that can come back from low health up to three times. When its health is below 30, a hit
 * refills health to maxhp instead of dealing damage and starts Shift. Shift moves it to another
 * row, using the same stepwise movement as EE16Imp but with no flag against overlapping moves.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EE44GiantSpider : EnemyScript {

	/// <summary>
	/// Counts how many refills have been used; after three, every hit goes to the base damage.
	/// </summary>
	private int counter;
	
	override public void Awake () {
		base.SetStats(200,20,1,.7f,GameScript.eLevel,.5f,10,2);
	}

	override public void TakeDamage (int dmg) {
		// The check uses hp from before this hit, so a hit taking 35 hp to -15 goes straight to
		// the base, which skips the refill.
		if(hp <30 && counter < 3) {
			hp = maxhp;
			StartCoroutine(Shift());
			counter ++;
		} else {
			base.TakeDamage(dmg);
		}
	}

	virtual public IEnumerator Shift () {
		// The cast truncates toward zero, so a height between rows, such as 1.5, counts as row 1
		// and falls to the last branch.
		var row = (int)t.position.y;
		if(row == 2) {
			// Each 0.01 s step moves y and z by 0.05 and x forward by 0.05 until the target height
			// is passed.
			while(t.position.y > 0) {
				t.position = new Vector3(t.position.x, t.position.y - 0.05f, t.position.z);
				t.position = new Vector3(t.position.x, t.position.y, t.position.z - 0.05f);
				t.position = new Vector3(t.position.x + 0.05f, t.position.y, t.position.z);
				yield return new WaitForSeconds(.01f);
			}
			// Snap to the exact row so float drift from the steps does not build up.
			t.position = new Vector3(t.position.x, 0, t.position.z);
			t.position = new Vector3(t.position.x, t.position.y, 0);
		} else if( row == 0) {
			var random = Random.Range(0,2);
			if(random == 0) {
				while(t.position.y < 2) {
					t.position = new Vector3(t.position.x, t.position.y + 0.05f, t.position.z);
					t.position = new Vector3(t.position.x, t.position.y, t.position.z + 0.05f);
					t.position = new Vector3(t.position.x + 0.05f, t.position.y, t.position.z);
					yield return new WaitForSeconds(.01f);
				}
				t.position = new Vector3(t.position.x, 2, t.position.z);
				t.position = new Vector3(t.position.x, t.position.y, 2);
			} else {
				while(t.position.y > -2) {
					t.position = new Vector3(t.position.x, t.position.y - 0.05f, t.position.z);
					t.position = new Vector3(t.position.x, t.position.y, t.position.z - 0.05f);
					t.position = new Vector3(t.position.x + 0.05f, t.position.y, t.position.z);
					yield return new WaitForSeconds(.01f);
				}
				t.position = new Vector3(t.position.x, -2, t.position.z);
				t.position = new Vector3(t.position.x, t.position.y, -2);
			}
		} else {
			while(t.position.y < 0) {
				t.position = new Vector3(t.position.x, t.position.y + 0.05f, t.position.z);
				t.position = new Vector3(t.position.x, t.position.y, t.position.z + 0.05f);
				t.position = new Vector3(t.position.x + 0.05f, t.position.y, t.position.z);
				yield return new WaitForSeconds(.01f);
			}
			t.position = new Vector3(t.position.x, 0, t.position.z);
			t.position = new Vector3(t.position.x, t.position.y, 0);
		}
	}
	
}
