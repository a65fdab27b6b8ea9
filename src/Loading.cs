/*
 * Runs a loading bar once at scene start, then hands over to the main screen. After a 0.2 second
 * pause the fill rises from 0 to 1, after which MainScreen is shown and this object hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Image loadingFill;
    public GameObject MainScreen;
    private void Start()
    {
        loadingFill.fillAmount = 0f;
        Invoke("Delay", 0.2f);
    }

    private void Delay()
    {
        StartCoroutine(loading());
    }

    IEnumerator loading()
    {
        while (loadingFill.fillAmount < 1f)
        {
            // The fill grows by 0.005 per frame, so a full bar takes 200 frames, and its duration
            // depends on frame rate.
            loadingFill.fillAmount += 0.005f;
            yield return null;
        }
        StartGame();
        yield return 0;
    }

    private void StartGame()
    {
        MainScreen.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
