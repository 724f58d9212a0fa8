/*
 * When OnLabel2 is called, shows Label2 to Label5 in turn after waits of 0.5, 1.5, 1.5 and 2
 * seconds, then loads Title one second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


public class Label1 : MonoBehaviour
{
    public GameObject Label2;
    public GameObject Label3;
    public GameObject Label4;
    public GameObject Label5;

    public void OnLabel2()
    {
        // Each call starts a separate run of the sequence.
        StartCoroutine(OnLabel2Routine());
    }

    IEnumerator OnLabel2Routine()
    {
        yield return new WaitForSeconds(0.5f);
        Label2.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        Label3.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        Label4.SetActive(true);
        yield return new WaitForSeconds(2f);
        Label5.SetActive(true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Title");
    }
}
