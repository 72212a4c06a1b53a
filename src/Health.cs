using UnityEngine;

/// <summary>
/// Health pool; same clamping rules as MP. At zero the object is down until Respawn.
/// </summary>
public class Health : MonoBehaviour {

	public float health;
	public float maxHealth = 100f;
	// What a hit on this object earns (Sword adds it to CoinsManager.coins).
	public int coins;
	[HideInInspector]
	public bool isDown;

	void Start()
	{
		health = maxHealth;
	}

	public void TakeDamage(float damage)
	{
		health -= damage;
		if (health <= 0)
		{
			health = 0;
			isDown = true;
		}
	}

	public void Respawn()
	{
		health = maxHealth;
		isDown = false;
	}
}
