/*
 * Drives a player unit that walks right until it touches an enemy, then attacks whatever a
 * one-unit rightward raycast finds every atkspd seconds. Stats come from SetStats and are scaled
 * once in Start, so SetStats must run before Start. Later trigger and tag contacts heal, damage,
 * slow or boost the unit, and role flags add extra spawned effects to each hit.
 */
using UnityEngine;

[ System.Serializable]
public class UnitScript : MonoBehaviour {
	private int maxhp;
	private int hp;
	private int atk;
	private float atkspd;
	public float speed;
	private int level;
	private float knockback = 0F;
	public Transform t;
	private Ray ray;
	private RaycastHit hit;
	private bool attacking = false;
	private bool fighting = false;
	/// <summary>
	/// Bit 10 is set, so attack raycasts hit only layer 10.
	/// </summary>
	private LayerMask layerMask = 1024;
	public GameObject @base;
	public GameObject attackObj;
	public bool berserker;
	public bool engineer;
	public bool paladin;
	public bool bard;
	public bool champion;
	public AudioClip attackAudio;
	public virtual  void Awake() {
	}
	
	
	public virtual  void SetStats(int maxhp, int atk, float atkspd, float speed, int level, float knockback) {
		this.maxhp = maxhp;
		this.atk = atk;
		this.atkspd = atkspd;
		this.speed = speed;
		this.knockback = knockback;
		if (level == 0) {
			this.level = 1;
		} else {
			this.level = level;
		}
	}
	
	
	public virtual  void Start() {
		t = transform;
		// Scaling is by (level - 1) * 1.2, so level 2 gives 1.2 times and level 3 gives 2.4 times;
		// a base maxhp of 50 at level 3 becomes 120.
		if (level > 1) {
			maxhp = (int)(maxhp * ((level - 1) * 1.2F));
			atk = (int)(atk * ((level - 1) * 1.2F));
		}
		// The integer range -2 through 2 shifts speed by up to 0.2 either way before the global
		// bonus is added.
		int bonus = Random.Range(-2, 3);
		speed += bonus * 0.1F;
		speed += GameScript.speedBonus;
		hp = maxhp;
		atk = (int)(atk * GameScript.bonusATK);
	}
	
	
	public virtual  void Update() {
		if (!fighting) {
			// Translating left by a negative speed moves the unit toward positive x.
			t.Translate(Vector3.left * -speed * Time.deltaTime);
		} else {
			StartCoroutine(Fight());
		}
	}
	
	
	public virtual  System.Collections.IEnumerator Fight() {
		if (!attacking) {
			attacking = true;
			if (Physics.Raycast(t.position, Vector3.right, out hit, 1, layerMask)) {
				audio.PlayOneShot(attackAudio);
				@base.animation.Play("a");
				fighting = true;
				if (berserker) {
					Object.Instantiate(Resources.Load("L"), new Vector3(t.position.x + 1, t.position.y, t.position.z), Quaternion.Euler(0, 180, 180));
				} else {
					if (paladin) {
						Object.Instantiate(Resources.Load("H"), t.position, Quaternion.Euler(0, 180, 180));
						if (GameScript.Gear[9] == 1) {
							Object.Instantiate(Resources.Load("pB"), t.position, Quaternion.Euler(0, 180, 180));
						}
					} else {
						if (champion) {
							Object.Instantiate(Resources.Load("ES"), new Vector3(t.position.x + 1, t.position.y, t.position.z), Quaternion.Euler(0, 180, 180));
						}
					}
				}
				// Hit effect, knockback and damage all use the raycast target, and knockback
				// starts before damage is sent.
				Object.Instantiate(attackObj, hit.transform.position, Quaternion.Euler(0, 180, 180));
				StartCoroutine(KnockBack(hit.transform));
				hit.transform.gameObject.SendMessage("TakeDamage", atk);
			} else {
				fighting = false;
				@base.animation.Play("r");
			}
			// When nothing is in range the unit resumes walking, but the attacking flag still
			// holds for atkspd.
			yield return new WaitForSeconds(atkspd);
			attacking = false;
		}
	}
	
	
	public virtual  System.Collections.IEnumerator KnockBack(Transform enemyT	) {
		float newPos = enemyT.position.x + knockback;
		if (enemyT != null) {
			// Pushes 0.08 per step until x passes the start plus knockback and stops early if the
			// target is destroyed; with knockback 0 the loop never runs.
			while (enemyT != null && enemyT.position.x < newPos) {
				Vector3 position = enemyT.position;
				position.x += 0.08F;
				enemyT.position = position;
				yield return new WaitForSeconds(0.01F);
			}
		}
	}
	
	
	public virtual  void TakeDamage(int dmg) {
		hp -= dmg;
		if (hp < 1) {
			Object.Instantiate(Resources.Load("P"), t.position, Quaternion.Euler(0, 180, 180));
			Object.Destroy(gameObject);
		}
	}
	
	
	public virtual  void OnTriggerEnter(Collider c) {
		// Layer checks and tag checks are separate chains, so one contact can match one of each.
		if (c.gameObject.layer == 10 && !engineer && !bard) {
			fighting = true;
		} else {
			if (c.gameObject.layer == 15) {
				hp += GameScript.heal;
			} else {
				if (c.gameObject.layer == 17) {
					TakeDamage(GameScript.snakeProjectile);
				} else {
					if (c.gameObject.layer == 27) {
						TakeDamage(GameScript.canonProjectile);
					} else {
						if (c.gameObject.layer == 28) {
							TakeDamage(GameScript.archerProjectile);
						} else {
							if (c.gameObject.layer == 29) {
								TakeDamage(GameScript.spiderProjectile);
								// Each spider hit slows by 0.1 only while speed exceeds 0.3, so
								// 0.45 goes to 0.35, then to 0.25, and no further.
								if (speed > 0.3F) {
									speed -= 0.1F;
								}
							} else {
								if (c.gameObject.layer == 30) {
									TakeDamage(GameScript.wizardProjectile);
								}
							}
						}
					}
				}
			}
		}
		if (c.gameObject.tag == "vH") {
			speed = 0;
			TakeDamage(GameScript.vine);
		} else {
			if (c.gameObject.tag == "vS") {
				speed = 1;
			} else {
				if (c.gameObject.tag == "bE") {
					TakeDamage(GameScript.explode);
				} else {
					if (c.gameObject.tag == "h") {
						c.gameObject.animation.Play();
					} else {
						if (c.gameObject.tag == "fS") {
							TakeDamage(GameScript.fireSlash);
						} else {
							if (c.gameObject.tag == "dP") {
								TakeDamage(GameScript.dragonProjectile);
							} else {
								if (c.gameObject.tag == "bM" && !bard) {
									print("speed boost");
									// Doubling stops once speed reaches 10, but attack is
									// multiplied by 1.5 on every contact, so 7 becomes 10.
									if (speed < 10) {
										speed *= 2;
									}
									atk = (int)(atk * 1.5F);
								}
							}
						}
					}
				}
			}
		}
	}
	
}
