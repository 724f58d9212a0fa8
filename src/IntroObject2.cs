/*
 * Plays an intro step on start: it flips the object's facing three times at half-second intervals,
 * then turns it to 90 degrees about Y, and then shows Object3 and Object4 and hides itself.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;


public class IntroObject2 : MonoBehaviour {

    public GameObject Object3;
    public GameObject Object4;


    void Start () {
        StartCoroutine(Motion());
    }
	
	IEnumerator Motion()
    {
        yield return new WaitForSeconds(0.5f);
        this.gameObject.transform.localEulerAngles = new Vector3(0, 180, 0);
        yield return new WaitForSeconds(0.5f);
        this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        yield return new WaitForSeconds(0.5f);
        this.gameObject.transform.localEulerAngles = new Vector3(0, 180, 0);
        yield return new WaitForSeconds(0.5f);
        // The tween lasts 0.5 s, the same as the wait below, so the swap to Object3 and Object4
        // comes as the turn finishes.
        TweenRotation.Begin(this.gameObject, 0.5f, Quaternion.Euler(0, 90, 0));
        yield return new WaitForSeconds(0.5f);
        Object3.SetActive(true);
        Object4.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
