/*
 * Enemy that may ignore a hit and move to another row instead. TakeDamage rolls one of three
 * outcomes and either passes the damage to the base class or starts Shift. Shift moves the object
 * between heights 2, 0 and -2 while pushing it forward on x, and the shifting flag stops a second
 * move from starting while one is running.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EE16Imp : EnemyScript {
	/// <summary>
	/// True while Shift is moving the object; cleared once it reaches the target row.
	/// </summary>
	bool shifting;
     	
	override public void Awake () {
		base.SetStats(49,2,.3f,1,GameScript.eLevel,0,10,1);
	}

	override public void TakeDamage (int dmg) {
		// The integer Random.Range excludes 3, so the roll is 0, 1 or 2: one hit in three deals no
		// damage, even if a move is already running.
		var type = Random.Range(0,3);
		if(type == 0) {
			StartCoroutine(Shift());
		} else {
			base.TakeDamage(dmg);
		}
	}

	virtual public IEnumerator Shift () {
		if(shifting) yield break;
		shifting = true;
		// The cast truncates toward zero, so y = 1.9 gives row 1, which takes the last branch and
		// snaps straight to 0.
		var row = (int)t.position.y;
		if(row == 2) {
			// Each 0.01 s step moves y and z by 0.05 and x by +0.05, so going from 2 down to 0
			// takes about 40 steps and moves x forward by about 2.
			while(t.position.y > 0) {
				t.position = new Vector3(t.position.x, t.position.y - 0.05f, t.position.z);
				t.position = new Vector3(t.position.x, t.position.y, t.position.z - 0.05f);
				t.position = new Vector3(t.position.x + 0.05f, t.position.y, t.position.z);
				yield return new WaitForSeconds(.01f);
			}
			// Snap to the exact row so float drift from the 0.05 steps does not build up.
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
		shifting = false;
	}
}
