/*
 * Runs a timed intro on start: after 3 s c1 appears, 1.5 s later c2 replaces it, and 1.5 s after
 * that c3 replaces c2 while Obejct42 is hidden.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;


public class IntroObject41 : MonoBehaviour
{
    public GameObject c1;
    public GameObject c2;
    public GameObject Obejct42;
    public GameObject c3;


    void Start()
    {
        StartCoroutine(Motion());
    }

    IEnumerator Motion()
    {
        yield return new WaitForSeconds(3f);
        c1.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        c2.SetActive(true);
        c1.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        c3.SetActive(true);
        c2.SetActive(false);
        Obejct42.SetActive(false);
    }
}
