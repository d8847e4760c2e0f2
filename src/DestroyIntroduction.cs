/*
 * Destroys its object 3.5 seconds after Start, the same delay GM waits before its countdown
 * begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyIntroduction : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(Destroy());
    }
    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(3.5f);
        Destroy(gameObject);
    }
}
