/*
 * Picks the first scene at launch: the first run, marked by the FirstPlay preference, loads Intro,
 * and later runs load Title.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Initalizer : MonoBehaviour {

	void Awake()
	{
        if (PlayerPrefs.GetInt("FirstPlay", 0) == 0)
        {
            PlayerPrefs.SetInt("FirstPlay", 1);
            SceneManager.LoadScene("Intro");
        }
        else
        {
            SceneManager.LoadScene("Title");
        }
    }
}
