using System;

[ System.Serializable]
public class UnitScript : UnityEngine.MonoBehaviour {
	private int maxhp;
	private int hp;
	private int atk;
	private float atkspd;
	public float speed;
	private int level;
	private float knockback = 0F;
	public UnityEngine.Transform t;
	private UnityEngine.Ray ray;
	private UnityEngine.RaycastHit hit;
	private bool attacking = false;
	private bool fighting = false;
	private UnityEngine.LayerMask layerMask = (UnityEngine.LayerMask)1024;
	public UnityEngine.GameObject @base;
	public UnityEngine.GameObject attackObj;
	public bool berserker;
	public bool engineer;
	public bool paladin;
	public bool bard;
	public bool champion;
	public UnityEngine.AudioClip attackAudio;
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
		if (level > 1) {
			maxhp = (int)((maxhp * ((level - 1) * 1.2F)));
			atk = (int)((atk * ((level - 1) * 1.2F)));
		}
		int a = UnityEngine.Random.Range(-2, 2 + 1);
		speed = speed + (a * 0.1F);
		speed = speed + GameScript.speedBonus;
		hp = maxhp;
		atk = (int)((atk * GameScript.bonusATK));
	}
	
	
	public virtual  void Update() {
		if (!fighting) {
			t.Translate(UnityEngine.Vector3.left * -speed * UnityEngine.Time.deltaTime);
		} else {
			StartCoroutine(Fight());
		}
	}
	
	
	public virtual  System.Collections.IEnumerator Fight() {
		if (!attacking) {
			attacking = true;
			if (UnityEngine.Physics.Raycast(t.position, UnityEngine.Vector3.right, out hit, 1, layerMask)) {
				audio.PlayOneShot(attackAudio);
				@base.animation.Play("a");
				fighting = true;
				if (berserker) {
					UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("L"), new UnityEngine.Vector3(t.position.x + 1, t.position.y, t.position.z), UnityEngine.Quaternion.Euler(0, 180, 180));
				} else {
					if (paladin) {
						UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("H"), t.position, UnityEngine.Quaternion.Euler(0, 180, 180));
						if (GameScript.Gear[9] == 1) {
							UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("pB"), t.position, UnityEngine.Quaternion.Euler(0, 180, 180));
						}
					} else {
						if (champion) {
							UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("ES"), new UnityEngine.Vector3(t.position.x + 1, t.position.y, t.position.z), UnityEngine.Quaternion.Euler(0, 180, 180));
						}
					}
				}
				UnityEngine.Object.Instantiate(attackObj, hit.transform.position, UnityEngine.Quaternion.Euler(0, 180, 180));
				StartCoroutine(KnockBack(hit.transform));
				((UnityEngine.Component)hit.transform).gameObject.SendMessage("TakeDamage", atk);
			} else {
				fighting = false;
				@base.animation.Play("r");
			}
			yield return new UnityEngine.WaitForSeconds(atkspd);
			attacking = false;
		}
	}
	
	
	public virtual  System.Collections.IEnumerator KnockBack(UnityEngine.Transform enemyT	) {
		float newPos = enemyT.position.x + knockback;
		if ((enemyT != null)) {
			while (enemyT != null && enemyT.position.x < newPos) {
				float r = enemyT.position.x + 0.08F;
				UnityEngine.Vector3 s2 = enemyT.position;
				s2.x = r;
				enemyT.position = s2;
				yield return new UnityEngine.WaitForSeconds(0.01F);
			}
		}
	}
	
	
	public virtual  void TakeDamage(int dmg) {
		hp -= dmg;
		if (hp < 1) {
			UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("P"), t.position, UnityEngine.Quaternion.Euler(0, 180, 180));
			UnityEngine.Object.Destroy(gameObject);
		}
	}
	
	
	public virtual  void OnTriggerEnter(UnityEngine.Collider c) {
		if (((UnityEngine.Component)c).gameObject.layer == 10 && !engineer && !bard) {
			fighting = true;
		} else {
			if (((UnityEngine.Component)c).gameObject.layer == 15) {
				hp += GameScript.heal;
			} else {
				if (((UnityEngine.Component)c).gameObject.layer == 17) {
					TakeDamage(GameScript.snakeProjectile);
				} else {
					if (((UnityEngine.Component)c).gameObject.layer == 27) {
						TakeDamage(GameScript.canonProjectile);
					} else {
						if (((UnityEngine.Component)c).gameObject.layer == 28) {
							TakeDamage(GameScript.archerProjectile);
						} else {
							if (((UnityEngine.Component)c).gameObject.layer == 29) {
								TakeDamage(GameScript.spiderProjectile);
								if (!(speed <= 0.3F)) {
									speed -= 0.1F;
								}
							} else {
								if (((UnityEngine.Component)c).gameObject.layer == 30) {
									TakeDamage(GameScript.wizardProjectile);
								}
							}
						}
					}
				}
			}
		}
		if (((UnityEngine.Component)c).gameObject.tag == "vH") {
			speed = 0;
			TakeDamage(GameScript.vine);
		} else {
			if (((UnityEngine.Component)c).gameObject.tag == "vS") {
				speed = 1;
			} else {
				if (((UnityEngine.Component)c).gameObject.tag == "bE") {
					TakeDamage(GameScript.explode);
				} else {
					if (((UnityEngine.Component)c).gameObject.tag == "h") {
						((UnityEngine.Component)c).gameObject.animation.Play();
					} else {
						if (((UnityEngine.Component)c).gameObject.tag == "fS") {
							TakeDamage(GameScript.fireSlash);
						} else {
							if (((UnityEngine.Component)c).gameObject.tag == "dP") {
								TakeDamage(GameScript.dragonProjectile);
							} else {
								if (((UnityEngine.Component)c).gameObject.tag == "bM" && !bard) {
									UnityEngine.MonoBehaviour.print("speed boost");
									if (!(speed >= 10)) {
										speed *= 2;
									}
									atk = (int)((atk * 1.5F));
								}
							}
						}
					}
				}
			}
		}
	}
	
}
