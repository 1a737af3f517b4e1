using UnityEngine;

[RequireComponent(typeof(EnemyBase))]
public class EnemyHealthScript : MonoBehaviour
{
	
	public int hp = 1;
	public bool isEnemy = true;

	public EnemyBase Enemy
	{
		get;
		private set;
	}

	/// <summary>
	/// Every hit stuns, even one that kills; hp may go below zero. Only the hit that takes hp to
	/// zero or below kills, so hits before the delayed destroy don't kill again.
	/// </summary>
	public void Damage(int damageCount)
	{
		hp -= damageCount;
		
		Enemy.Stun();
		
		if (hp <= 0 && hp + damageCount > 0)
		{
			this.Enemy.KillEnemy();
		}
	}

	void Awake()
	{
		Enemy = GetComponent<EnemyBase>();
	}

	void OnDestroy()
	{
		Enemy = null;
	}

	void OnTriggerEnter2D(Collider2D otherCollider)
	{
		ShotScript shot = otherCollider.gameObject.GetComponent<ShotScript>();

	
		if (shot != null)
		{
			// Only shots from the opposite side hurt, so enemies ignore enemy shots and the
			// player's shots only hit enemies.
			if(shot.isEnemyShot != isEnemy)
			{
				int damageCount = shot.damage;
				Destroy(shot.gameObject);
				Damage(damageCount);  
			}
		}
	}
	
}
