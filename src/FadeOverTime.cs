/*
 * Sweeps the BWEffect line position from 1 down to -1 over time, starting only after a
 * scene-loaded event sets hasStarted.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FadeOverTime : MonoBehaviour 
{
    public BWEffect effect;
    public float effectDuration;
    float effectTimer;

    bool hasStarted;

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        bool hasAppeared = PlayerPrefs.GetInt("showBwEEffect") == 1;

        if(!hasAppeared)
        {
            // When the effect was already seen, starting the timer at its duration makes t begin
            // at 0 instead of 1.
            effectTimer = effectDuration;
        }
    }

    void OnSceneLoaded(Scene aScene, LoadSceneMode aMode)
    {
        hasStarted = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!hasStarted)
            return;

        effectTimer += Time.deltaTime;
        // With effectDuration 2, t is 0.5 after one second and reaches -1 after four, where the
        // clamp holds it.
        float t = 1 - (effectTimer / effectDuration);

        effect.linePosition = Mathf.Clamp(t, -1, 1);
    }
}
