/*
 * Resets time scale and boss HP for a fresh run and hides the panel at start. SwitchIntroduction
 * toggles the panel's visibility, and z tracks its current state.
 */
using UnityEngine;

public class GameTutorial : MonoBehaviour
{
    public GameObject Pannel;

    public bool z;

    void Start()
    {
        Time.timeScale = 1;
        BossEnemy.BossHP = 30;
        z = false;
        Pannel.SetActive(z);
    }

    public void SwitchIntroduction()
    {
        z = !z;
        Pannel.SetActive(z);
    }
}
