/*
 * Enemy that, on its killing hit, spawns a "P" and an "E/E10" object at x in each of the three
 * rows before applying the damage.
 */
using UnityEngine;

[System.Serializable]
public class EE17BigSlime : EnemyScript {

	override public void Awake () {
		base.SetStats(450,10,.3f,.6f,GameScript.eLevel,.5f,50,2);
	}

	override public void TakeDamage (int dmg) {
		// Only the hit that takes a living enemy from above 0 to 0 or below triggers the spawn, so
		// later hits on a dead enemy do not.
		if(hp > 0 && hp - dmg < 1) {
			for(int i=0;i<3;i++){
				Object.Instantiate(Resources.Load("P"), GetPos(i,(int)t.position.x ),Quaternion.Euler(0, 180, 180));
				Object.Instantiate(Resources.Load("E/E10"), GetPos(i,(int)t.position.x ),Quaternion.Euler(0, 180, 180));
			}
			base.TakeDamage(dmg);
		} else {
			base.TakeDamage(dmg);
		}
	}

	/// <summary>
	/// pos 0 gives the top row (2,2), pos 1 gives the middle row (0,0), and any other value gives
	/// the bottom row (-2,-2).
	/// </summary>
	virtual public Vector3 GetPos (int pos, int x) { 
		if (pos == 0) {
			return new Vector3(x,2,2);
		} else if( pos == 1) {
			return new Vector3(x,0,0);
		}
		return new Vector3(x,-2,-2);
	}

}
