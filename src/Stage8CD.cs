/*
 * Moves the object along a path for about one second after start: x slides from 708 to -90 while y
 * rises, then falls.
 */
using UnityEngine;
using System.Collections;

public class Stage8CD : MonoBehaviour {

    public GameObject ControlBlocker;

	void Start () {
        StartCoroutine(CDRoutine());
	}

    IEnumerator CDRoutine()
    {
        float l = 0;
        // l counts elapsed seconds and is increased before use, so the last frame can overshoot l
        // = 1 slightly.
        while (l <= 1)
        {
            l += Time.deltaTime;
            float x = 708 + (-798 * l);
            // Y climbs from -257 to -148.5 at l = 0.5, then jumps to -34 and drops to -405 at l =
            // 1.
            float y = l <= 0.5f ? -257 + (217 * l) : -34 + (-742 * (l - 0.5f));
            gameObject.transform.localPosition = new Vector3(x, y, 0);
            yield return null;
        }
    }
}
