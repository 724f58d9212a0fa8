/*
 * Closes a hint by deactivating its own object when called.
 */
using UnityEngine;

public class Hint : MonoBehaviour {

    public void CloseHint()
    {
        gameObject.SetActive(false);
    }
}
