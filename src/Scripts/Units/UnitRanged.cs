/*
 * Base behaviour for ranged units. A subclass Awake calls SetStats with base values, and Start
 * then scales them by level and GameScript.bonusATK and jitters speed. Each frame, Update either
 * walks the unit while polling AttackCheck every 0.2 seconds, or restarts Fight once fighting is
 * set by a raycast hit or a layer-10 trigger; Fight's attacking flag allows one shot per atkspd.
 * OnTriggerEnter maps collider layers and tags to damage, healing and speed changes taken from
 * GameScript statics.
 */
using UnityEngine;
using System.Collections;

public class UnitRanged : MonoBehaviour {
	int maxhp;
	int hp;
	public int atk;
	float atkspd;
	public float speed;
	public int level;
	float knockback;
	float range;
	
	public Transform t;
	Ray ray;
	RaycastHit hit;
	bool attacking; 
	bool fighting;
	/// <summary>
	/// Bitmask 1024 selects layer 10; U6Cleric replaces it.
	/// </summary>
	public LayerMask layerMask = 1024;
	bool checking;
	
	public GameObject @base;
	public AudioClip enterAudio;
	
	public GameObject projectile;
	public GameObject projectile2;
	public GameObject projectile3;
	
	public bool isWizard;
	public bool isNecro;
	public bool isNinja;
	
	public GameObject special;
	
	public bool turret;
	
	public void SetStats(int maxhp,int atk,float atkspd,float speed,int level ,float knockback, float range){
		this.maxhp = maxhp;
		this.atk = atk;
		this.atkspd = atkspd;
		this.speed = speed;
		this.knockback = knockback;
		this.range = range;
		
		// Level 0 is stored as 1, so later level > 1 checks treat it as level 1.
		if (level == 0)
			this.level = 1;
		else
			this.level = level;

	}
	
	public virtual void Start() {
		
		t = transform;
		
		// Level 3 turns maxhp 50 into (int)(50 * 2 * 1.2) = 120, and level 2 multiplies by 1.2.
		if (level > 1) {
			maxhp = (int) (maxhp *((level-1)*1.2f));
			atk = (int) (atk *((level-1)*1.2f));
		}
		
		atk = (int)(atk * GameScript.bonusATK);
		
		hp = maxhp;
		
		// The integer range -2 to 2 shifts speed by at most 0.2 either way. Units flagged as
		// turret skip both speed changes.
		int r = Random.Range(-2,3);
		
		if (! turret) {
			speed += (r*0.1f);
			speed += GameScript.speedBonus;
		}

	}
	
	public virtual IEnumerator AttackCheck(){
		
		checking = true;
		
		// This only ever sets fighting. The 0.2-second wait keeps checking true, so Update does
		// not start a new check every frame.
		if (Physics.Raycast(t.position , Vector3.right , out hit , range , layerMask))
			fighting = true; 
		
		yield return new WaitForSeconds(0.2f);
		
		checking = false;
	}
	
	public virtual void Update() {
		if (!fighting){
			
			if (!checking)
				StartCoroutine(AttackCheck());
				
			// Translate works in local space, so left times -speed moves the unit along its local
			// +x.
			if (!turret)
				t.Translate(Vector3.left * -speed * Time.deltaTime);
		}
		
		else
			StartCoroutine(Fight());
	}
	
	public virtual IEnumerator Fight(){
		
		// Update starts this every frame while fighting, and the attacking flag makes all but one
		// of those calls return at once.
		if (!attacking){	
			
			attacking = true;	
			
			if (Physics.Raycast(t.position , Vector3.right , out hit , range , layerMask)){
				
				@base.animation.Play("a");
				
				fighting = true;

				if (isWizard){
					if (GameScript.Gear[4] == 1)
						Instantiate(special,t.position,Quaternion.Euler(0,180,180));
					else					
						Instantiate(projectile,t.position,Quaternion.Euler(0,180,180));
				}
				
				else if (isNecro){
					if (GameScript.Gear[10] == 1)
						Instantiate(special,t.position,Quaternion.Euler(0,180,180));
					else					
						Instantiate(projectile,t.position,Quaternion.Euler(0,180,180));
					
				}
				
				else if (isNinja){
					// Fires three shots 0.1 seconds apart; attacking stays true through these
					// waits.
					Instantiate(projectile,t.position,Quaternion.Euler(0,180,180));
					yield return new WaitForSeconds(0.1f);
					Instantiate(projectile2,t.position,Quaternion.Euler(0,180,180));
					yield return new WaitForSeconds(0.1f);
					Instantiate(projectile3,t.position,Quaternion.Euler(0,180,180));											
				}	
				
				else
					Instantiate(projectile,t.position,Quaternion.Euler(0,180,180));
				
				
			}
			
			else{
				// An empty ray ends the fight, so on the next frame Update goes back to walking
				// and polling.
				fighting = false;
				@base.animation.Play("r");
			}
				
			yield return new WaitForSeconds(atkspd);
			attacking = false;
		}
		
	}
	
	/// <summary>
	/// Pushes the enemy along +x by 0.08 every 0.01 seconds until it has moved knockback units, and
	/// stops early if the enemy is destroyed.
	/// </summary>
	public virtual IEnumerator KnockBack(Transform enemyT) {
		float newPos = enemyT.position.x + knockback;		
		
		if (enemyT != null && enemyT.position.x < newPos){		
			
			while(enemyT != null && enemyT.position.x < newPos){
				enemyT.position = new Vector3(enemyT.position.x + 0.08f, enemyT.position.y, enemyT.position.z);
				yield return new WaitForSeconds(0.01f);	
			}		
			
		}
	}

	public virtual void TakeDamage(int dmg){
		
		hp -= dmg;
		
		// When hp drops below 1, the unit spawns the P resource and removes itself.
		if (hp < 1){
			Instantiate(Resources.Load("P"),t.position,Quaternion.Euler(0,180,180));
			Destroy(gameObject);
		}
			
	}
	
	public virtual void OnTriggerEnter(Collider c){
		
		// The layer checks below are separate ifs, so one collider can match more than one of
		// them. The tag checks form an else-if chain, so at most one tag branch runs.
		if (c.gameObject.layer == 10)
			fighting = true;
				
		//Heal 
		if (c.gameObject.layer == 15)
			hp += GameScript.heal;
		
		//snake projectile
		if (c.gameObject.layer == 17)
			TakeDamage(GameScript.snakeProjectile);
		
		//cannon projectile
		if (c.gameObject.layer == 27)
			TakeDamage(GameScript.canonProjectile);
		
		//archer projectile
		if (c.gameObject.layer == 28)
			TakeDamage(GameScript.archerProjectile);
		
		//spider projectile
		if (c.gameObject.layer == 29){
			TakeDamage(GameScript.spiderProjectile);
			// Spider hits slow the unit by 0.1 only while speed is above 0.3, for example 0.9,
			// 0.8, and so on down to about 0.3.
			if (speed > 0.3f)
				speed -= 0.1f;			
		}
		
		//wizard projectile
		if (c.gameObject.layer == 30)
			TakeDamage(GameScript.wizardProjectile);
		
		// A vH contact halts the unit and damages it; a vS contact sets speed to 1.
		if (c.gameObject.tag == "vH"){
			speed = 0;
			TakeDamage(GameScript.vine);
		}
		else if (c.gameObject.tag == "vS")
			speed = 1;
		else if (c.gameObject.tag == "bE")
			TakeDamage(GameScript.explode);
		else if (c.gameObject.tag == "h")
			c.gameObject.animation.Play();
		else if (c.gameObject.tag == "fS")
			TakeDamage(GameScript.fireSlash);
		else if (c.gameObject.tag == "dP")
			TakeDamage(GameScript.dragonProjectile);
		else if (c.gameObject.tag == "bM"){
			// Speed doubles only while it is below 9, but attack grows by half on every bM
			// contact, for example 12 to 18 to 27.
			if (speed < 9)
				speed *= 2;
			atk = (int) (atk * 1.5f);
		}
	}
	
}
