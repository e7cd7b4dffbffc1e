/*
 * Loads the scene named in SelectedLevel asynchronously while showing a loading screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenLevel : MonoBehaviour
{

    public string SelectedLevel;
    public GameObject loadingScreen;
    AsyncOperation levelLoad;

    public void Open()
    {
        StartCoroutine(LoadLevel(SelectedLevel));
        loadingScreen.SetActive(true);
    }

    IEnumerator LoadLevel(string levelName)
    {
        // Disabling the EventSystem stops further UI clicks while the load runs; it requires an
        // object named EventSystem.
        GameObject.Find("EventSystem").SetActive(false);

        levelLoad = SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Single);
        // Clears any pause so the new scene starts running.
        Time.timeScale = 1;
        yield return levelLoad;
    }

    // Update is called once per frame
    void Update()
    {

    }

}
