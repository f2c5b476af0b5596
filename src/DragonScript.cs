/*
 * Drives a dragon enemy that never moves itself: after a timed landing it waits for trigger
 * contact, then raycasts left to choose between a melee hit and a breath volley. On death it
 * spawns rewards and unlocks kill-count milestones in PlayerPrefs. Update and Fight share the
 * fighting and attacking flags, so only one attack cycle runs at a time.
 */
using UnityEngine;
[ System.Serializable]
public class DragonScript : MonoBehaviour {
	public AudioClip land;
	public GameObject dragonBreath;
	public GameObject @base;
	private Transform t;
	/// <summary>
	/// Randomized in Start to 1.8 through 2.6, since Random.Range(-1, 4) on ints yields -1 through
	/// 3.
	/// </summary>
	private float speed = 2;
	private Ray ray;
	private RaycastHit hit;
	private bool fighting = false;
	/// <summary>
	/// Guards Fight so a new cycle only proceeds after the previous one, including its final 0.3
	/// second wait, has finished.
	/// </summary>
	private bool attacking = false;
	private float w = 1;
	private int health = 1000;
	/// <summary>
	/// Bit 9 is set, so raycasts hit only objects on layer 9.
	/// </summary>
	private LayerMask layerMask = 512;
	public GameObject pop;
	private bool initialized = false;
	/// <summary>
	/// Starts true and is cleared after the landing sound, so Update cross-fades to the idle clip
	/// once rather than every frame.
	/// </summary>
	private bool standing = true;
	private GameObject gotT;
	public virtual  System.Collections.IEnumerator Start() {
		gotT = GameObject.Find("Main Camera/a");
		t = transform;
		int bonus = Random.Range(-1, 4);
		speed += bonus * 0.2F;
		yield return new WaitForSeconds(0.5F);
		audio.PlayOneShot(land);
		yield return new WaitForSeconds(0.5F);
		standing = false;
		yield return new WaitForSeconds(3.5F);
		// Trigger contacts are ignored until here, about 4.5 seconds after spawning.
		initialized = true;
	}
	
	
	public virtual  void Update() {
		if (!fighting) {
			if (!standing) {
				standing = true;
				@base.animation.CrossFade("s");
			}
		} else {
			StartCoroutine(Fight());
		}
	}
	
	
	public virtual  System.Collections.IEnumerator Fight() {
		if (!attacking) {
			attacking = true;
			if (Physics.Raycast(transform.position, Vector3.left, out hit, 4, layerMask)) {
				// Within 4 units, one roll in three chooses breath and the other two choose a
				// melee hit on the raycast target.
				int action = Random.Range(0, 3);
				if (action == 0) {
					if (Physics.Raycast(transform.position, Vector3.left, out hit, 10, layerMask)) {
						fighting = true;
						@base.animation.CrossFade("a2");
						yield return new WaitForSeconds(0.1F);
						int i = 0;
						while (i < 5) {
							// Breath objects spawn 0.2 seconds apart at a fixed world position,
							// not relative to this transform.
							Object.Instantiate(dragonBreath, new Vector3(1.3F, -0.1F, 0), Quaternion.Euler(0, 180, 180));
							yield return new WaitForSeconds(0.2F);
							i++;
						}
					}
				} else {
					fighting = true;
					hit.transform.gameObject.SendMessage("TakeDamage", 1);
					@base.animation.CrossFade("a");
				}
			} else {
				if (Physics.Raycast(transform.position, Vector3.left, out hit, 10, layerMask)) {
					fighting = true;
					@base.animation.CrossFade("a2");
					yield return new WaitForSeconds(0.1F);
					int i = 0;
					while (i < 5) {
						Object.Instantiate(dragonBreath, new Vector3(1.3F, -0.1F, 0), Quaternion.Euler(0, 180, 180));
						yield return new WaitForSeconds(0.2F);
						i++;
					}
				} else {
					fighting = false;
					@base.animation.CrossFade("s");
				}
			}
			yield return new WaitForSeconds(0.3F);
			attacking = false;
		}
	}
	
	
	public virtual  void OnTriggerEnter(Collider c) {
		if (!initialized) {
			return ;
		}
		if (c.gameObject.layer == 9) {
			fighting = true;
		} else {
			if (c.gameObject.layer == 12) {
				health--;
				fighting = true;
			}
		}
	}
	
	
	public virtual  void TakeDamage(int damage) {
		health -= damage;
		if (health < 1) {
			for (int i = 0; i < 1; i++) {
				Object.Instantiate(Resources.Load("C"), t.position, Quaternion.Euler(0, 180, 180));
			}
			Object.Instantiate(pop, t.position, Quaternion.Euler(0, 180, 180));
			GameScript.enemiesDefeated++;
			Object.Instantiate(Resources.Load("E100"), t.position, Quaternion.Euler(0, 180, 180));
			GameScript.exp += 100;
			// Milestones form an else-if chain, so each kill sets at most one flag; with s4 at 12
			// and no flags set, only drag1 is set now and drag2 waits for a later kill.
			int dragonsDefeated = PlayerPrefs.GetInt("s4");
			if (dragonsDefeated >= 1 && PlayerPrefs.GetInt("drag1") == 0) {
				gotT.active = true;
				PlayerPrefs.SetInt("drag1", 1);
			} else {
				if (dragonsDefeated >= 10 && PlayerPrefs.GetInt("drag2") == 0) {
					gotT.active = true;
					PlayerPrefs.SetInt("drag2", 1);
				} else {
					if (dragonsDefeated >= 50 && PlayerPrefs.GetInt("drag3") == 0) {
						gotT.active = true;
						PlayerPrefs.SetInt("drag3", 1);
					} else {
						if (dragonsDefeated >= 100 && PlayerPrefs.GetInt("drag4") == 0) {
							gotT.active = true;
							PlayerPrefs.SetInt("drag4", 1);
						}
					}
				}
			}
			Object.Destroy(gameObject);
		}
	}
	
	
	public virtual  void Main() {
	}
	
}
