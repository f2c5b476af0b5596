/// <summary>
/// Sets a ranged enemy's stats, then publishes its level-scaled attack as the shared wizard
/// projectile damage that units read.
/// </summary>
[ System.Serializable]
public class EE13MagicTablet : EnemyRanged {
	public virtual  void Awake() {
		base.SetStats(24, 3, 0.5F, 0.8F, GameScript.eLevel, 0F, 20, 4);
		if (level > 1) {
			GameScript.wizardProjectile = (int)(atk * (level - 1) * 1.2F);
		} else {
			GameScript.wizardProjectile = atk;
		}
	}
	
	
	public virtual  void TakeDamage(int dmg) {
		base.TakeDamage(dmg);
	}
	
}
