/// <summary>
/// Sets enemy stats from the shared level and passes damage to EnemyScript.
/// </summary>
[ System.Serializable]
public class EE10Slime : EnemyScript {
	public virtual  void Awake() {
		base.SetStats(80, 4, 0.3F, 0.9F, GameScript.eLevel, 0F, 10, 1);
	}
	
	
	public virtual  void TakeDamage(int dmg) {
		base.TakeDamage(dmg);
	}
	
}
