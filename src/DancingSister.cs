/*
 * Flips the object between facing 0 and 180 degrees about Y every half second, for as long as it
 * stays active.
 */
using UnityEngine;
using System.Collections;

public class DancingSister : MonoBehaviour {

	void Start () {
        StartCoroutine(Motion());
	}
	
	IEnumerator Motion()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.5f);
            // A y angle read back as exactly 0 picks 180; any other reading sets it to 0.
            gameObject.transform.localRotation = Quaternion.Euler(0, gameObject.transform.localRotation.eulerAngles.y == 0 ? 180 : 0, 0);
        }
    }
}
