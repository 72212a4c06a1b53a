/*
 * Turns input into attack, heal and boom-attack events that other components subscribe to. Only a
 * release of the W key is polled here, and it raises the attack event.
 */
using System;
using UnityEngine;

public class HUD : MonoBehaviour
{
    public event Action OnAttackButtonPressed;
    public event Action OnHealButtonPressed;
    public event Action OnBoomAttackButtonPressed;

    /// <summary>
    /// Looks the HUD up by object name on every call, so the scene must hold an object named HUD
    /// that carries this component.
    /// </summary>
    public static HUD Instance()
    {
        return GameObject.Find("HUD").GetComponent<HUD>();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.W))
        {
            AttackButtonPressed();
        }
    }
    /// How this works: the hud is unaware of the player. Classes interested in events will subscribe.
    void AttackButtonPressed()
    {
        // The null check skips raising the event when nothing has subscribed.
        if (OnAttackButtonPressed != null)
        {
            OnAttackButtonPressed();
        }
    }

    void BoomAttackButtonPressed()
    {
        if (OnBoomAttackButtonPressed != null)
        {
            OnBoomAttackButtonPressed();
        }
    }

    void HealButtonPressed()
    {
        if (OnHealButtonPressed != null)
        {
            OnHealButtonPressed();
        }
    }
}
