/*
 * OpStart sets the animator's OpStart flag and loads the main scene three seconds later. The
 * Animator is fetched inside OpStart, so that method must be the entry point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FooOpScript : MonoBehaviour
{
    Animator anim;

    public void OpStart()
    {
        anim = GetComponent<Animator>();
        anim.SetBool("OpStart", true);
        StartCoroutine("WateOP");
    }

    IEnumerator WateOP()
    {
        yield return new WaitForSeconds(3.0f);
        SceneManager.LoadScene("main");
    }
}
