/*
 * Drives a ranged enemy that walks left until a layer 9 target is in range or touches it, then
 * shoots projectiles on a timer. Stats come from SetStats, which must run before Start scales them
 * by level. Update, AttackCheck and Fight share the fighting, checking and attacking flags, which
 * keep one raycast and one attack cycle running at a time. Trigger contacts deal damage through
 * TakeDamage, which on the killing hit pays out exp, coins, a possible ring drop and dragon kill
 * records, then destroys the enemy.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyRanged : MonoBehaviour
{
	int maxhp;
	int hp;
	public int atk;
	float atkspd;
	float speed;
	public int level;
	float knockback;
	int exp;
	float range;
	public Transform t;
	Ray ray;
	RaycastHit hit;
	bool attacking;
	bool fighting;
	/// <summary>
	/// 512 is bit 9, so raycasts only hit layer 9, the same layer whose trigger contact sets
	/// fighting.
	/// </summary>
	LayerMask layerMask = 512;
	bool checking;
	public GameObject @base;
	public AudioClip enterAudio;
	public GameObject projectile;
	public bool dragon;
	public Transform dragMouth;
	public bool plant;
	float tempspd;
	/// <summary>
	/// Count of running Freeze coroutines, so overlapping freezes restore speed only once.
	/// </summary>
	int freezes;
	bool leavin;
	
	public virtual void Awake()
	{
	}
	
	public virtual void SetStats(int maxhp, int atk, float atkspd, float speed, int level, float knockback, int exp, float range)
	{
		this.exp = exp;
		this.maxhp = maxhp;
		this.atk = atk;
		this.atkspd = atkspd;
		this.speed = speed;
		this.knockback = knockback;
		this.range = range;
		
		// A level of 0 is stored as 1.
		if(level == 0)
		{
			this.level = 1;
		}
		
		else
		{
			this.level = level;
		}
	}
	
	public virtual IEnumerator Start () 
	{
		t = transform;
		
		if(level > 1)
		{
			// Level 1 keeps the base stats. At level 3 the factor is (3-1)*1.2 = 2.4, so a maxhp
			// of 10 becomes 24; level 2 gives a factor of 1.2.
			maxhp = (int)(maxhp * ((level-1)*1.2f));
			atk = (int)(atk * ((level-1)*1.2f));
		}
		
		hp = maxhp;
		
		if(!plant)
		{
			if(!dragon)
			{
				// The int range gives -2 to 2, so speed shifts by -0.2 to +0.2; plants and dragons
				// keep their set speed.
				int bonus = Random.Range(-2, 3);
				speed += bonus * 0.1f;
			}
		}
		
		yield return new WaitForSeconds(1);
		audio.PlayOneShot(enterAudio);
	}
	
	public virtual IEnumerator AttackCheck()
	{
		// While checking is true, Update starts no new check, so the raycast runs at most once per
		// 0.2 seconds while walking.
		checking = true;
		if(Physics.Raycast(t.position, Vector3.left, out hit, range, layerMask))
		{
			
			fighting = true;
		}
		
		yield return new WaitForSeconds(0.2f);
		checking = false;
	}
	
	public virtual void Update () 
	{
		if(!fighting)
		{
			if(!checking)
			{
				StartCoroutine(AttackCheck());
			}
			t.Translate(Vector3.left * speed * Time.deltaTime);
		}
		
		else
		{
			// This starts a coroutine every frame while fighting, but each one exits at once while
			// attacking is still set.
			StartCoroutine(Fight());
		}
	}
	
	public virtual IEnumerator Fight()
	{
		if(!attacking)
		{
			attacking = true;
			
			// The range is checked again on each attack, so when the target is gone fighting is
			// cleared and Update resumes walking.
			if(Physics.Raycast(t.position, Vector3.left, out hit, range, layerMask))
			{
				@base.animation.Play("a");
				fighting = true;
				
				if(!dragon)
				{
					Instantiate(projectile, t.position, Quaternion.Euler(0, 180, 180));
				}
				
				else if(!leavin)
				{
					
					// A dragon fires three shots 0.3 seconds apart from dragMouth, then still
					// waits atkspd. A leaving dragon fires nothing.
					for(int i = 0; i < 3; i++)
					{
						Instantiate(projectile, dragMouth.position, Quaternion.Euler(0, 180, 180));
						yield return new WaitForSeconds(0.3f);
					}
				}
			}
			
			else
			{
				fighting = false;
				
				if(!leavin)
				{
					@base.animation.Play("r");
				}
			}
			
			yield return new WaitForSeconds(atkspd);
			attacking = false;
		}
	}
	
	//Method to Control Knockback
	public virtual IEnumerator KnockBack(Transform enemyT)
	{
		// Pushes the target left in 0.08 steps every 0.01 seconds until it passes newPos. With a
		// knockback of 1 this takes 13 steps and moves it 1.04.
		float newPos = enemyT.position.x - knockback;
		
		if(enemyT != null)
		{
			while(enemyT != null && enemyT.position.x > newPos)
			{
				enemyT.position = new Vector3(enemyT.position.x - 0.08f, enemyT.position.y, enemyT.position.z);
				yield return new WaitForSeconds(0.01f);
			}
		}
	}
	
	public virtual void TakeDamage(int dmg)
	{
		hp -= dmg;
		
		// Only the hit that takes hp from above 0 to below 1 runs the death rewards. With hp 5, a
		// hit of 8 leaves -3 and -3+8 > 0, so rewards run; a later hit of 2 leaves -5 and -5+2 is
		// not above 0, so it is skipped.
		if(hp < 1 && hp + dmg > 0)
		{
			Instantiate(Resources.Load("P"), t.position, Quaternion.Euler(0,180,180));
			Instantiate(Resources.Load("E" + exp), t.position, Quaternion.Euler(0,180,180));
			
			GameScript.enemiesDefeated++;
			GameScript.exp += exp;
			GameScript.totalexp += exp;
			
			RingCheck();
			
			int i = 0;
			int coinCount = 3;
			
			if(dragon)
			{
				coinCount = 15;
			}
			
			for(i = 0; i < coinCount; i++)
			{
				Instantiate(Resources.Load("C"), t.position, Quaternion.Euler(0,180,180));
			}
			
			if(dragon)
			{
				// Counts dragon kills in the "s4" preference.
				int dragonsDefeated = PlayerPrefs.GetInt("s4") + 1;
				PlayerPrefs.SetInt("s4", dragonsDefeated);
				
				// The nested else-if chain sets at most one of drag1 to drag4 per kill, and a
				// higher one is checked only after the lower one is set. At 10 kills with drag1
				// set and drag2 unset, drag2 is set and "gT" is spawned.
				if(dragonsDefeated >= 1)
				{
					if(PlayerPrefs.GetInt("drag1") == 0)
					{
						Instantiate(Resources.Load("gT"));
						PlayerPrefs.SetInt("drag1", 1);
					}
					
					else if(dragonsDefeated >= 10)
					{
						if(PlayerPrefs.GetInt("drag2") == 0)
						{
							Instantiate(Resources.Load("gT"));
							PlayerPrefs.SetInt("drag2", 1);
						}
						
						else if(dragonsDefeated >= 50)
						{
							if(PlayerPrefs.GetInt("drag3") == 0)
							{
								Instantiate(Resources.Load("gT"));
								PlayerPrefs.SetInt("drag3", 1);
							}
							
							else if(dragonsDefeated >= 100)
							{
								if(PlayerPrefs.GetInt("drag4") == 0)
								{
									Instantiate(Resources.Load("gT"));
									PlayerPrefs.SetInt("drag4", 1);
								}
							}
						}
					}
				}
			}
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Because this returns IEnumerator, Unity runs it as a coroutine, which lets the leaving
	/// dragon wait before it is destroyed.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider c)
	{
		if(c.gameObject.layer == 9)
		{
			fighting = true;
		}
		
		else if(c.gameObject.layer == 16)
		{
			TakeDamage(GameScript.bolt);
		}
		
		else if(c.gameObject.layer == 12)
		{
			TakeDamage(GameScript.arrowDmg);
		}
		
		else if(c.gameObject.layer == 19)
		{
			TakeDamage(GameScript.fireballDmg);
		}
		
		else if(c.gameObject.layer == 20)
		{
			TakeDamage(GameScript.shurikenDmg);
		}
		
		else if(c.gameObject.layer == 31)
		{
			TakeDamage(GameScript.beam);	
		}
		
		else if(c.gameObject.layer == 25)
		{
			if(!dragon)
			{
				TakeDamage(9999999);
			}
			
			else
			{
				// A dragon on layer 25 plays "l" and is destroyed after 0.4 seconds without going
				// through TakeDamage, so it gives no rewards. Setting leavin stops Fight from
				// shooting or replaying "r".
				leavin = true;
				@base.animation.Play("l");
				yield return new WaitForSeconds(0.4f);
				Destroy(gameObject);
			}
			
		}
		
		// The tag checks form a separate chain from the layer checks, so one collider can match
		// both.
		if(c.gameObject.tag == "iC")
		{
			// Each "iC" contact slows by 0.1 only while speed is above 0.2, so these contacts
			// alone leave speed above about 0.1.
			if(speed > 0.2f)
			{
				speed -= 0.1f;
			}
		}
		
		else if(c.gameObject.tag == "bE")
		{
			TakeDamage(GameScript.bomb);
		}
		
		else if(c.gameObject.tag == "ES")
		{
			TakeDamage(GameScript.championSlash);
		}
		
		else if(c.gameObject.tag == "dM")
		{
			TakeDamage(GameScript.druidDmg);
			StartCoroutine(Chance());
		}
		
		else if(c.gameObject.tag == "cB")
		{
			TakeDamage(GameScript.cannonBall);
		}
		
		else if(c.gameObject.tag == "v")
		{
			StartCoroutine(Freeze());
			
		}
		
	}
	
	public virtual IEnumerator Freeze()
	{
		// Only the first overlapping freeze saves the speed. If two freezes start 0.5 seconds
		// apart, speed returns 1 second after the second one.
		if(freezes++ == 0)
			tempspd = speed;
		speed = 0;
		yield return new WaitForSeconds(1);
		if(--freezes == 0)
			speed = tempspd;
	}
	
	public virtual IEnumerator Chance()
	{
		// With values 0 to 4, this is a 1 in 5 chance to push the enemy right by 0.5 over five
		// steps.
		int num = Random.Range(0, 5);
		if(num == 0)
		{
			for(int i = 0; i < 5; i++)
			{
				t.position = new Vector3(t.position.x + 0.1f, t.position.y, t.position.z);
				yield return new WaitForSeconds(0.01f);
			}
		}
	}
	
	public virtual void RingCheck()
	{
		// A ring value of 99 means no ring can drop. Otherwise each kill has a 1 in 400 chance to
		// spawn the ring, save it, add one to the "r" count and set ring to 99 to stop further
		// drops.
		if(GameScript.ring != 99)
		{
			int num = Random.Range(0, 400);
			
			if(num == 0)
			{
				GameScript.acquiredRing = GameScript.ring;
				Instantiate(Resources.Load("R/R" + GameScript.ring), t.position, Quaternion.Euler(0,180,180));
				PlayerPrefs.SetInt("r" + GameScript.ring, 1);
				PlayerPrefs.SetInt("r", PlayerPrefs.GetInt("r")+1);
				GameScript.ring = 99;
			}
		}
	}
	
		
}
