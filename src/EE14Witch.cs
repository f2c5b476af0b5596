/*
 * Moves an enemy steadily left while hopping between lanes at heights -2, 0 and 2. Shift runs one
 * lane change at a time and is followed by a 1.5 second pause.
 */
using UnityEngine;
[ System.Serializable]
public class EE14Witch : EnemyScript {
	private bool shifting = false;
	private bool isShift = false;
	public virtual  void Awake() {
		base.SetStats(40, 4, 0.3F, 1, GameScript.eLevel, 0F, 10, 1);
	}
	
	
	public virtual  void TakeDamage(int dmg) {
		base.TakeDamage(dmg);
	}
	
	
	public virtual  void Update() {
		// isShift stays set through the trailing pause, so only one Shift runs at a time.
		if (!isShift) {
			StartCoroutine(Shift());
		}
		t.Translate(Vector3.left * 1 * Time.deltaTime);
	}
	
	
	public virtual  System.Collections.IEnumerator Shift() {
		shifting = true;
		isShift = true;
		// Truncation toward zero maps a height of 1.9 to 1, which falls to the last branch and
		// snaps straight to lane 0.
		int row = (int)t.position.y;
		if (row == 2) {
			// Each step moves y and z by 0.05 and waits at least a frame, so a two-unit change
			// takes about 40 steps.
			while (t.position.y > 0) {
				Vector3 down = t.position;
				down.y = t.position.y - 0.05F;
				down.z = t.position.z - 0.05F;
				t.position = down;
				yield return new WaitForSeconds(0.01F);
			}
			SetLane(0);
		} else {
			if (row == 0) {
				int direction = Random.Range(0, 2);
				if (direction == 0) {
					while (t.position.y < 2) {
						Vector3 up = t.position;
						up.y = t.position.y + 0.05F;
						up.z = t.position.z + 0.05F;
						t.position = up;
						yield return new WaitForSeconds(0.01F);
					}
					SetLane(2);
				} else {
					while (t.position.y > -2) {
						Vector3 down = t.position;
						down.y = t.position.y - 0.05F;
						down.z = t.position.z - 0.05F;
						t.position = down;
						yield return new WaitForSeconds(0.01F);
					}
					SetLane(-2);
				}
			} else {
				while (t.position.y < 0) {
					Vector3 up = t.position;
					up.y = t.position.y + 0.05F;
					up.z = t.position.z + 0.05F;
					t.position = up;
					yield return new WaitForSeconds(0.01F);
				}
				SetLane(0);
			}
		}
		shifting = false;
		yield return new WaitForSeconds(1.5F);
		isShift = false;
	}
	
	
	private void SetLane(float lane) {
		// Snaps y and z to the exact lane value, removing drift from the repeated 0.05 float
		// steps.
		Vector3 p = t.position;
		p.y = lane;
		t.position = p;
		p = t.position;
		p.z = lane;
		t.position = p;
	}
	
	
	public virtual  void Main() {
	}
	
}
