/*
 * Shows a soldier purchase count as "+ N" on the attached label.
 */
using UnityEngine;

public class CountBuyManager : MonoBehaviour {

	public void SetCountPlus(int countSoldiers)
	{
		GetComponent<UILabel>().text = "+ " + countSoldiers.ToString(); 
	}
}
