/*
 * Ties a spawned soldier to its icon in the soldiers panel: Start finds the panel child at
 * numSoldier and increments that type's shared count, and RemoveSoldierOnUI decrements it. The
 * icon is opaque while the count is above zero and dimmed at zero, and its label shows "x" with
 * the count.
 */
using UnityEngine;

public class SoldierOnUI : MonoBehaviour
{

	public int numSoldier;

	UITexture uiTexture;
	UILabel label;

	void Start()
	{
		GameObject soldierUI = GameObject.FindGameObjectWithTag("SoldiersInGame").GetComponent<SoldiersInGame>().transform.GetChild(numSoldier).gameObject;
		uiTexture = soldierUI.GetComponent<UITexture>();
		label = soldierUI.transform.GetComponentInChildren<UILabel>();
		AddSoldierNum();
	}

	public void RemoveSoldierOnUI()
	{
		// Clamps at zero when removals outnumber additions, so the label never shows a negative
		// count.
		int count = --SoldiersInGame.countSoldiersOnScene[numSoldier];
		if (count < 0)
		{
			SoldiersInGame.countSoldiersOnScene[numSoldier] = count = 0;
		}
		if (count == 0)
		{
			uiTexture.color = new Color32(255, 255, 255, 170);
		}
		label.text = "x " + count;
	}

	void AddSoldierNum()
	{
		int count = ++SoldiersInGame.countSoldiersOnScene[numSoldier];
		if (count > 0)
		{
			uiTexture.color = new Color32(255, 255, 255, 255);
		}
		label.text = "x " + count;
	}
}
