using UnityEngine;

public class LevelManager : MonoBehaviour {

	public static int numLevel;
	[HideInInspector]
	public bool gameIsWin;

	void Start()
	{
		// Each level scene that starts is the next level; MenuManager.NewGame and PauseManager.ReloadLevel
		// set the number one lower before loading.
		numLevel++;
	}

	void Update()
	{
		// The level is won once no enemy has health left.
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			if (enemy.GetComponent<Health>().health > 0)
				return;
		}
		gameIsWin = true;
	}
}
