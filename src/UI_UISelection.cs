/*
 * Button handlers for a level's UI: restart, pause, resume, and advance to the next scene in build
 * order. NextLevel starts an async load held before activation, and Update polls it each frame to
 * activate the scene once it is ready.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
public class UI_UISelection : MonoBehaviour
{
    private AsyncOperation levelLoad;
    public GameObject loadingScreen;
    public GameObject winPanel;
    private AudioSource audioSource;

    private void Start()
    {
        // Restores normal time, since timeScale persists after a paused scene.
        Time.timeScale = 1;
    }

    private void Update()
    {
        if (levelLoad != null)
        {
            // Unity stops async progress at 0.9 while activation is held.
            if (levelLoad.progress >= 0.9f)
            {
                levelLoad.allowSceneActivation = true;
            }
        }

    }

    public void ResetLevel()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void NextLevel()
    {
        Time.timeScale = 1;
        int current = SceneManager.GetActiveScene().buildIndex;

        int totalScenes = SceneManager.sceneCountInBuildSettings;

        Debug.Log("Current: " + current);
        // On the last build index nothing loads and the panels stay unchanged.
        if(current< totalScenes -1)
        {
            current++;
            StartCoroutine(LoadLevel(current));
            loadingScreen.SetActive(true);
            winPanel.SetActive(false);
        }
        
        
       
    }

    IEnumerator LoadLevel(int level)
    {
        Debug.Log(level);
        // Blocks further UI input while the next scene loads.
        GameObject.Find("EventSystem").SetActive(false);

        levelLoad = SceneManager.LoadSceneAsync(level);
        levelLoad.allowSceneActivation = false;
        yield return levelLoad;

    }
    public void PauseLevel()
    {
        Time.timeScale = 0;
    }
    public void ResumeLevel()
    {
        Time.timeScale = 1;
    }
}
