/*
 * Shows the splash image by fading it in and out over 1.5 seconds each, then loads the next scene
 * in build order. It also sets showBwEEffect to 1 so the menu fades play once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScreenFades : MonoBehaviour {

    public Image splashImage;

    // Use this for initialization
    IEnumerator Start ()
    {
        // Alpha starts at 0 so the first CrossFadeAlpha fades in from transparent.
        splashImage.canvasRenderer.SetAlpha(0.0f);
        PlayerPrefs.SetInt("showBwEEffect", 1);
        PlayerPrefs.Save();
        FadeIn();

        yield return new WaitForSeconds(1.5f);
        FadeOut();

        yield return new WaitForSeconds(1.5f);
        int currentScene = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(currentScene + 1);
    }

    void FadeIn()
    {
        splashImage.CrossFadeAlpha(1.0f, 1.5f, false);
    }

    void FadeOut()
    {
        splashImage.CrossFadeAlpha(0.0f, 1.5f, false);
    }

}
