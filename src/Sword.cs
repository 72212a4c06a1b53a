/*
 * Applies sword damage on trigger contact according to state. Player and king modes hit any
 * collider whose layer is in the layerEnemy mask, boss mode does the same without the extras, and
 * the other-fight mode hits only the assigned enemy. HitReady rate-limits hits for each sword. In
 * player mode, a hit that leaves the enemy alive awards its coins and adds the player to that
 * enemy's HumanoidController enemies list.
 */
using UnityEngine;

public class Sword : MonoBehaviour {

	public GameObject enemy;
	public GameObject player;
	public float damage;
	Health enemyHealth;
	/// <summary>
	/// Layer bit mask: when bit n is set, objects on layer n can be hit.
	/// </summary>
	public int layerEnemy;
	[HideInInspector]
	public enum State { NoFight, PlayerFight, OtherFight, BossFight, KingFight }
	[HideInInspector]
	public State state;
	public float timeBetweenBullets = 0.15f;
	float timer;

	AudioSource audioSword;
	void Start () {
		audioSword = GetComponentInParent<AudioSource>();
	}

	float effectsDisplayTime = 0.2f;

	void OnTriggerStay(Collider other)
	{
		switch (state)
		{
			case State.PlayerFight:
				PlayerHit(other, true);
				break;
			case State.OtherFight:
				// Left to play through, not restarted on every physics step of contact.
				if (!audioSword.isPlaying)
					audioSword.Play();
				if (enemy == other.gameObject && HitReady())
				{
					enemy.GetComponent<Health>().TakeDamage(damage);
				}
				break;
			case State.BossFight:
				if (!audioSword.isPlaying)
					audioSword.Play();
				BossHit(other);
				break;
			case State.KingFight:
				if (!audioSword.isPlaying)
					audioSword.Play();
				PlayerHit(other, false);
				break;
			case State.NoFight:         
				break;	
		}
	}

	// True at most once every timeBetweenBullets seconds, so a contact that lasts several physics steps
	// hits once.
	bool HitReady()
	{
		if (Time.time < timer)
			return false;
		timer = Time.time + timeBetweenBullets;
		return true;
	}

	void PlayerHit(Collider other,bool isPlayer)
	{
		// Mask test: for layer 8, 1 << 8 is 256, so this passes only when bit 8 of layerEnemy is
		// set.
		if ((layerEnemy & 1 << other.gameObject.layer) == 1 << other.gameObject.layer)
		{
			enemy = other.gameObject;
			enemyHealth = enemy.GetComponent<Health>();
			if (enemyHealth == null || !HitReady())
				return;
			enemyHealth.TakeDamage(damage);
			
			// Expects the hit effect to be the enemy's last child; Stop then Play restarts it on
			// each hit.
			ParticleSystem ps = enemy.transform.GetChild(enemy.transform.childCount-1).gameObject.GetComponent<ParticleSystem>();
			ps.Stop();
			ps.Play();

			if (isPlayer)
			{
				// Coins are paid only while both sides are still alive after the hit, so a killing
				// blow awards none.
				if (enemyHealth.health > 0 && player.GetComponent<Health>().health > 0)
				{
					if (enemy.CompareTag("Enemy"))
					{
						GetComponent<AudioSource>().Play();
					}

					CoinsManager.coins += enemyHealth.coins;
					// Adds the player as a target of this enemy at most once.
					if (!(enemy.GetComponent<HumanoidController>().enemies.Contains(player)))
					{
						enemy.GetComponent<HumanoidController>().enemies.Add(player);
					}
				}
			}

		}
	}

	void BossHit(Collider other)
	{
		if ((layerEnemy & 1 << other.gameObject.layer) == 1 << other.gameObject.layer)
		{
			enemy = other.gameObject;
			enemyHealth = enemy.GetComponent<Health>();
			if (enemyHealth != null && HitReady())
				enemyHealth.TakeDamage(damage);
		}
	}
}
