/*
 * Keeps a value that TakeMP lowers and clamps at 0, caps it at maxHealth each frame, and shows it
 * on a progress bar as a fraction of maxHealth.
 */
using UnityEngine;

public class MP : MonoBehaviour {

	public float health;
	public float maxHealth = 100f;
	public UIProgressBar slider;

	void Start()
	{
		health = maxHealth;
		slider.value = CalculateHealth();
	}

	
	void Update()
	{
		UpdateHealth();
	}
	

	void UpdateHealth()
	{
		slider.value = CalculateHealth();
		if (health > maxHealth)
			health = maxHealth;
	}

	float CalculateHealth()
	{
		return health / maxHealth;
	}

	public void TakeMP(float damage)
	{
		health -= damage;
		if (health < 0)
			health = 0;
	}

}
