/*
 * On Start, resets the shared per-type soldier counts with one zero entry per child icon, and dims
 * every icon to alpha 170 of 255 until SoldierOnUI raises its count.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoldiersInGame : MonoBehaviour
{
    public static List<int> countSoldiersOnScene;
    UITexture uiTexture;
    void Start()
    {
        countSoldiersOnScene = new List<int>();
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.GetComponent<UITexture>().color = new Color32(255, 255, 255, 170);
            countSoldiersOnScene.Add(0);
        }
    }
}
