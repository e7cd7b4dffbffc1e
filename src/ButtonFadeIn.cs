/*
 * Fades a menu button's image and text in from transparent after a delay, then makes it clickable.
 * The PlayerPrefs flag showBwEEffect, set to 1 by the splash screen, means the fade has not been
 * shown yet; any other value shows the button at full opacity straight away, and Activate writes 0
 * so later visits skip the fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonFadeIn : MonoBehaviour {

    public float delayDuration;
    public float effectDuration;

    public Button ButtonActive;
    public Image ButtonImage;
    public Text ButtonText;

    float delayTimer;
    float effectTimer;

    Color ImageStartColor;
    Color TextStartColor;

    void Start()
    {
        // Kept unclickable until Activate runs.
        if(ButtonActive != null)
            ButtonActive.interactable = false;

        if (ButtonImage != null)
        {
            ImageStartColor = ButtonImage.color;
            ButtonImage.color = new Color(ImageStartColor.r, ImageStartColor.g, ImageStartColor.b, 0);
        }

        if (ButtonText != null)
        {
            TextStartColor = ButtonText.color;
            ButtonText.color = new Color(TextStartColor.r, TextStartColor.g, TextStartColor.b, 0);
        }

        bool hasAppeared = PlayerPrefs.GetInt("showBwEEffect") == 1;
        
        if (!hasAppeared)
        {
            // Presetting both timers to their durations makes Update skip both phases and makes
            // Activate use t = 1.
            effectTimer = effectDuration;
            delayTimer = delayDuration;
            Activate();
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (delayTimer < delayDuration)
        {
            delayTimer += Time.deltaTime;
            return;
        }

        if (effectTimer < effectDuration)
        {
            effectTimer += Time.deltaTime;
            // Alpha ramps linearly: with effectDuration 2, one second into the fade t is 0.5.
            float t = effectTimer / effectDuration;
                        

            if (ButtonImage != null)
            {
                ButtonImage.color = new Color(ImageStartColor.r, ImageStartColor.g, ImageStartColor.b, t);
            }

            if (ButtonText != null)
            {
                ButtonText.color = new Color(TextStartColor.r, TextStartColor.g, TextStartColor.b, t );
            }

            if (effectTimer >= effectDuration)
            {
                Activate();
            }
        }
    }

    void Activate()
    {
        // By now effectTimer has reached or just passed effectDuration, so t is 1 or slightly
        // above and the button is fully opaque.
        float t = effectTimer / effectDuration;

        if (ButtonActive)
        { ButtonActive.interactable = true; }

        if (ButtonImage != null)
        {
            ButtonImage.color = new Color(ImageStartColor.r, ImageStartColor.g, ImageStartColor.b, t);
        }

        if (ButtonText != null)
        {
            ButtonText.color = new Color(TextStartColor.r, TextStartColor.g, TextStartColor.b, t);
        }

        PlayerPrefs.SetInt("showBwEEffect", 0);
        PlayerPrefs.Save();
    }
}
