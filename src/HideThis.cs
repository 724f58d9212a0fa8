/*
 * Hides its object when called; an object named "Books" plus a number also shows the matching
 * ClearBooks child under ClearBooksSet.
 */
using UnityEngine;

public class HideThis : MonoBehaviour {

    public void OnHideThis()
    {
        if(gameObject.name.StartsWith("Books"))
        {
            int index = 0;
            // "Books3" gives 3; a failed parse leaves index at 0.
            int.TryParse(gameObject.name.Substring(5), out index);
            GameObject.Find("ClearBooksSet").transform.Find("ClearBooks" + index).gameObject.SetActive(true);
        }

        gameObject.SetActive(false);
    }
}
