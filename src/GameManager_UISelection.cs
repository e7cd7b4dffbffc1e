/*
 * Backs the in-level buttons: reset reloads the current scene after playing the reset sound, next
 * level loads the following build index, and pause or resume set Time.timeScale to 0 or 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager_UISelection : MonoBehaviour {

    public PlayerCharacter_IsometricMove playerMoveScript;
    AudioSource thisAudioSource;

    void Start()
    {
        // Time.timeScale survives scene loads, so it is reset here in case the scene was left
        // paused.
        Time.timeScale = 1;
        playerMoveScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerCharacter_IsometricMove>();
        thisAudioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
       
    }

    public void ResetLevel()
    {

        MonoSingleton<AudioManager_AudioController>.GetInstance().PlaySFX(eAudioName.Reset, thisAudioSource);

        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void NextLevel()
    {
        Time.timeScale = 1;
        int activeSceneNum = SceneManager.GetActiveScene().buildIndex;
        int sceneCount = SceneManager.sceneCountInBuildSettings;
        // Loads the next build index only when one exists: with 7 scenes, index 5 loads 6 and
        // index 6 does nothing.
        if (activeSceneNum < (sceneCount - 1))
        {
            activeSceneNum++;
            SceneManager.LoadScene(activeSceneNum);
        }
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
