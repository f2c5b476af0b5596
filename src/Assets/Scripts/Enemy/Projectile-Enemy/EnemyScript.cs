/*
 * Drives a melee enemy that walks left until a layer 9 trigger contact sets fighting, then hits
 * the layer 9 target in range on an atkspd timer. SetStats must run before Start scales hp and atk
 * by level. Trigger contacts deal damage through TakeDamage, whose killing hit gives exp, three
 * coins and a possible ring, then destroys the enemy.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyScript : MonoBehaviour 
{
	public int maxhp;
	public int hp;
	public int atk;
	float atkspd;
	float speed;
	int level;
	float knockback;
	int exp;
	float range;
	public Transform t;
	Ray ray;
	RaycastHit hit;
	bool attacking;
	bool fighting;
	/// <summary>
	/// 512 is bit 9, so the attack raycast only hits layer 9.
	/// </summary>
	LayerMask layerMask = 512;
	public GameObject @base;
	public AudioClip enterAudio;
	public bool isDeath;
	public bool plant;
	float tempspd;
	int freezes;
	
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
		
		// Uses the same level scaling as the ranged enemy: level 2 multiplies by 1.2 and level 3
		// by 2.4.
		if(level > 1)
		{
			maxhp = (int)(maxhp * ((level-1)*1.2f));
			atk = (int)(atk * ((level-1)*1.2f));
		}
		
		hp = maxhp;
		
		if(!plant)
		{
			int bonus = Random.Range(-2, 3);
			
			
			speed += bonus * 0.1f;
		}
		
		yield return new WaitForSeconds(1);
		audio.PlayOneShot(enterAudio);
	}
	
	public virtual void Update () 
	{
		// There is no range check while walking, so only a layer 9 trigger contact starts
		// fighting.
		if(!fighting)
		{
			t.Translate(Vector3.left * speed * Time.deltaTime);
		}
		
		else
		{
			// Starts a coroutine every frame, but the attacking flag makes the extra ones exit at
			// once.
			StartCoroutine(Fight());
		}
	}
	
	public virtual IEnumerator Fight()
	{
		if(!attacking)
		{
			attacking = true;
			
			if(Physics.Raycast(t.position, Vector3.left, out hit, range, layerMask))
			{
				if(isDeath)
				{
					Instantiate(Resources.Load("fS"), t.position, Quaternion.Euler(0,180,180));
				}
				
				@base.animation.Play("a");
				fighting = true;
				
				// Each hit pushes the target back and sends it TakeDamage with atk, so the target
				// needs a TakeDamage receiver. Death enemies also spawn "fS".
				StartCoroutine(KnockBack(hit.transform));
				
				hit.transform.gameObject.SendMessage("TakeDamage", atk);
			}
			
			else
			{
				// When nothing is in range, fighting is cleared so the enemy walks again.
				fighting = false;
				@base.animation.Play("r");
			}
			
			yield return new WaitForSeconds(atkspd);
			attacking = false;
		}
	}
	
	//Method to Control Knockback
	public virtual IEnumerator KnockBack(Transform enemyT)
	{
		// Moves the target left 0.08 every 0.01 seconds until it passes x minus knockback. A
		// knockback of 0.5 takes 7 steps and moves it 0.56.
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
		
		// Death rewards run only on the hit that takes hp from above 0 to below 1, so hits that
		// land before Destroy takes effect add nothing.
		if(hp < 1 && hp + dmg > 0)
		{
			Instantiate(Resources.Load("P"), t.position, Quaternion.Euler(0,180,180));
			Instantiate(Resources.Load("E" + exp), t.position, Quaternion.Euler(0,180,180));
			GameScript.exp += exp;
			
			GameScript.totalexp += exp;
			GameScript.enemiesDefeated++;
			
			RingCheck();
			
			int i = 0;
			for(i = 0; i < 3; i++)
			{
				Instantiate(Resources.Load("C"), t.position, Quaternion.Euler(0,180,180));
			}
			
			Destroy(gameObject);
		}
	}
	
	public virtual void OnTriggerEnter(Collider c)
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
			// Layer 25 kills outright with damage far above any scaled hp.
			TakeDamage(999999);
		}
		
		if(c.gameObject.tag == "iC")
		{
			// Each "iC" contact slows by 0.1 only while speed is above 0.1, so speed can end near
			// zero.
			if(speed > 0.1f)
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
		// Overlapping freezes save speed only on the first and restore it only when the last one
		// ends.
		if(freezes++ == 0)
			tempspd = speed;
		speed = 0;
		yield return new WaitForSeconds(1);
		if(--freezes == 0)
			speed = tempspd;
	}
	
	public virtual IEnumerator Chance()
	{
		// There is a 1 in 5 chance to push the enemy right by 0.5 over five 0.01-second steps.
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
		// A ring value of 99 stops drops. Otherwise a 1 in 400 roll spawns and saves the ring,
		// then sets 99.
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
