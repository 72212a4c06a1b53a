using System.Collections.Generic;
using UnityEngine;

public class HumanoidController : MonoBehaviour {

	// The objects this one fights; Sword adds the player once it hits.
	public List<GameObject> enemies = new List<GameObject>();
}
