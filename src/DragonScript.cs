using System;
[ System.Serializable]
public class DragonScript : UnityEngine.MonoBehaviour {
	public UnityEngine.AudioClip land;
	public UnityEngine.GameObject dragonBreath;
	public UnityEngine.GameObject @base;
	private UnityEngine.Transform t;
	private float speed = 2;
	private UnityEngine.Ray ray;
	private UnityEngine.RaycastHit hit;
	private bool fighting = false;
	private bool attacking = false;
	private float w = 1;
	private int health = 1000;
	private UnityEngine.LayerMask layerMask = (UnityEngine.LayerMask)512;
	public UnityEngine.GameObject pop;
	private bool initialized = false;
	private bool standing = true;
	private UnityEngine.GameObject gotT;
	public virtual  System.Collections.IEnumerator Start() {
		gotT = UnityEngine.GameObject.Find("Main Camera/a");
		t = transform;
		int bonus = UnityEngine.Random.Range(-1, 3 + 1);
		speed = speed + (bonus * 0.2F);
		yield return new UnityEngine.WaitForSeconds(0.5F);
		audio.PlayOneShot(land);
		yield return new UnityEngine.WaitForSeconds(0.5F);
		standing = false;
		yield return new UnityEngine.WaitForSeconds(3.5F);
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
			if (UnityEngine.Physics.Raycast(transform.position, UnityEngine.Vector3.left, out hit, 4, layerMask)) {
				int action = UnityEngine.Random.Range(0, 2 + 1);
				if (action == 0) {
					if (UnityEngine.Physics.Raycast(transform.position, UnityEngine.Vector3.left, out hit, 10, layerMask)) {
						fighting = true;
						@base.animation.CrossFade("a2");
						yield return new UnityEngine.WaitForSeconds(0.1F);
						int i = 0;
						while (i < 5) {
							UnityEngine.Object.Instantiate(dragonBreath, new UnityEngine.Vector3(1.3F, -0.1F, 0), UnityEngine.Quaternion.Euler(0, 180, 180));
							yield return new UnityEngine.WaitForSeconds(0.2F);
							i++;
						}
					}
				} else {
					fighting = true;
					((UnityEngine.Component)hit.transform).gameObject.SendMessage("TakeDamage", 1);
					@base.animation.CrossFade("a");
				}
			} else {
				if (UnityEngine.Physics.Raycast(transform.position, UnityEngine.Vector3.left, out hit, 10, layerMask)) {
					fighting = true;
					@base.animation.CrossFade("a2");
					yield return new UnityEngine.WaitForSeconds(0.1F);
					int i = 0;
					while (i < 5) {
						UnityEngine.Object.Instantiate(dragonBreath, new UnityEngine.Vector3(1.3F, -0.1F, 0), UnityEngine.Quaternion.Euler(0, 180, 180));
						yield return new UnityEngine.WaitForSeconds(0.2F);
						i++;
					}
				} else {
					fighting = false;
					@base.animation.CrossFade("s");
				}
			}
			yield return new UnityEngine.WaitForSeconds(0.3F);
			attacking = false;
		}
	}
	
	
	public virtual  void OnTriggerEnter(UnityEngine.Collider c) {
		if (!initialized) {
			return ;
		}
		if (((UnityEngine.Component)c).gameObject.layer == 9) {
			fighting = true;
		} else {
			if (((UnityEngine.Component)c).gameObject.layer == 12) {
				health--;
				fighting = true;
			}
		}
	}
	
	
	public virtual  void TakeDamage(int damage) {
		health -= damage;
		if (health < 1) {
			for (int i = 0; i < 1; i++) {
				UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("C"), t.position, UnityEngine.Quaternion.Euler(0, 180, 180));
			}
			UnityEngine.Object.Instantiate(pop, t.position, UnityEngine.Quaternion.Euler(0, 180, 180));
			GameScript.enemiesDefeated++;
			UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("E100"), t.position, UnityEngine.Quaternion.Euler(0, 180, 180));
			GameScript.exp += 100;
			int tomeTotal = UnityEngine.PlayerPrefs.GetInt("s4");
			if (tomeTotal >= 1 && UnityEngine.PlayerPrefs.GetInt("drag1") == 0) {
				gotT.active = true;
				UnityEngine.PlayerPrefs.SetInt("drag1", 1);
			} else {
				if (tomeTotal >= 10 && UnityEngine.PlayerPrefs.GetInt("drag2") == 0) {
					gotT.active = true;
					UnityEngine.PlayerPrefs.SetInt("drag2", 1);
				} else {
					if (tomeTotal >= 50 && UnityEngine.PlayerPrefs.GetInt("drag3") == 0) {
						gotT.active = true;
						UnityEngine.PlayerPrefs.SetInt("drag3", 1);
					} else {
						if (tomeTotal >= 100 && UnityEngine.PlayerPrefs.GetInt("drag4") == 0) {
							gotT.active = true;
							UnityEngine.PlayerPrefs.SetInt("drag4", 1);
						}
					}
				}
			}
			UnityEngine.Object.Destroy(gameObject);
		}
	}
	
	
	public virtual  void Main() {
	}
	
}
