/*
 * Keeps one persistent audio player that loads every music track and sound effect from Resources
 * in the background at start, then picks the background track from the active scene each frame.
 * Clips sit in pending ResourceRequests indexed by the integer value of eAudioName, and StartMusic
 * and PlaySFX read a clip only once its request reports done. Menu scenes get the menu track,
 * splash scenes get nothing, and level scenes pick a track by the colour word in the TileManager's
 * level name. Other scripts reach it through MonoSingleton.GetInstance and pass their own
 * AudioSource to PlaySFX.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class AudioManager_AudioController : MonoSingleton<AudioManager_AudioController>
{    
    
    public AudioMixerGroup MusicPurpleGroup;
    public AudioMixerGroup MusicGreenGroup;
    public AudioMixerGroup MusicRedGroup;
    public AudioMixerGroup MusicWhiteMenu;
    private TileManager_TileGeneration tileGenerationScript;


    public AudioSource bgAudioSource;
    public AudioSource sfxAudioSource;

    /// <summary>
    /// One slot per eAudioName value before Count; the twelve LoadAudio calls in Start fill every
    /// slot, and an enum value past the last slot would throw IndexOutOfRangeException.
    /// </summary>
    private ResourceRequest[] audioRequests = new ResourceRequest[(int)eAudioName.Count];
    private bool shouldBlock;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadAudio("Audio/Music/purple_cylinder5", eAudioName.MusicPurple));
        StartCoroutine(LoadAudio("Audio/Music/green_cylinder3", eAudioName.MusicGreen));
        StartCoroutine(LoadAudio("Audio/Music/red_cylinder2", eAudioName.MusicRed));
        StartCoroutine(LoadAudio("Audio/Music/white_cylinder1", eAudioName.MusicWhite));
        StartCoroutine(LoadAudio("Audio/Music/menu_cylinder6", eAudioName.MainMenu));
        StartCoroutine(LoadAudio("Audio/SFX/Portals/select_portal", eAudioName.PortalActivate));
        StartCoroutine(LoadAudio("Audio/SFX/Portals/enterexit_portal", eAudioName.PortalUse));
        StartCoroutine(LoadAudio("Audio/SFX/Pickups/pickup_key", eAudioName.KeyPickup));
        StartCoroutine(LoadAudio("Audio/SFX/Pickups/pickup_turn", eAudioName.TurnPickup));
        StartCoroutine(LoadAudio("Audio/SFX/Movement/select_tile", eAudioName.SelectTile));
        StartCoroutine(LoadAudio("Audio/SFX/Secondary Loop/victory", eAudioName.Victory));
        StartCoroutine(LoadAudio("Audio/SFX/Secondary Loop/reset", eAudioName.Reset));

        // Replaces any inspector value with this object's own AudioSource, the same component
        // PlaySFX uses when given a null target.
        bgAudioSource = GetComponent<AudioSource>();
    }

    private IEnumerator LoadAudio(string path, eAudioName index)
    {
        //Load asynchronously
        audioRequests[(int)index] = Resources.LoadAsync<AudioClip>(path);
        // The enum value doubles as the load priority, so a larger enum value gets a higher
        // priority.
        audioRequests[(int)index].priority = (int)index;
        yield return audioRequests[(int)index];
    }

    void Update()
    {
        // Runs every frame; StartMusic returns early when the clip is already assigned, so
        // repeated calls do not restart the track.
        string sceneName = SceneManager.GetActiveScene().name;

        if(sceneName.Contains("Menu"))
        {
            StartMusic(eAudioName.MainMenu);
        }
        else if(sceneName.Contains("Splash"))
        {
            return;
        }
        else
        {
            // The lookup repeats every frame and needs the level scene to contain an object named
            // TileManager with this component.
            tileGenerationScript = GameObject.Find("TileManager").GetComponent<TileManager_TileGeneration>();
            sceneName = tileGenerationScript.levelName.ToString();

            // Tested in order, so the first colour word found wins; a name with none of the four
            // words leaves the current track playing.
            if (sceneName.Contains("white"))
                StartMusic(eAudioName.MusicWhite);
            else if (sceneName.Contains("red"))
                StartMusic(eAudioName.MusicRed);
            else if (sceneName.Contains("green"))
                StartMusic(eAudioName.MusicGreen);
            else if (sceneName.Contains("purple"))
                StartMusic(eAudioName.MusicPurple);
        }
    }

    private void StartMusic(eAudioName musicName)
    {
        // A request still loading plays nothing this frame, and because Update keeps calling, the
        // track starts on the first frame after its load finishes.
        if (audioRequests[(int)musicName].isDone || shouldBlock)
        {
            AudioClip audio = (AudioClip)audioRequests[(int)musicName].asset;

            if (bgAudioSource.clip == audio)
            { return; }

            bgAudioSource.clip = audio;
            SetAudioMixer(musicName);
            bgAudioSource.Play();
        }


    }

    private void SetAudioMixer(eAudioName musicName)
    {
        // The menu and the white levels share one mixer group.
        if (musicName == eAudioName.MainMenu)
            bgAudioSource.outputAudioMixerGroup = MusicWhiteMenu;

        if (musicName == eAudioName.MusicWhite)
        {
            bgAudioSource.outputAudioMixerGroup = MusicWhiteMenu;
        }
        if (musicName == eAudioName.MusicRed)
        {
            bgAudioSource.outputAudioMixerGroup = MusicRedGroup;
        }
        if (musicName == eAudioName.MusicGreen)
        {
            bgAudioSource.outputAudioMixerGroup = MusicGreenGroup;
        }
        if (musicName == eAudioName.MusicPurple)
        {
            bgAudioSource.outputAudioMixerGroup = MusicPurpleGroup;
        }
    }

    public void PlaySFX(eAudioName sfxName, AudioSource targetAudioSource)
    {
        // Falls back to this object's AudioSource when the caller passes null.
        if (targetAudioSource == null)
        { sfxAudioSource = GetComponent<AudioSource>(); }
        else
        { sfxAudioSource = targetAudioSource; }
        
        if (audioRequests[(int)sfxName].isDone || shouldBlock)
        {
            AudioClip audio = audioRequests[(int)sfxName].asset as AudioClip;    
            // PlayOneShot lets several effects overlap on one source without replacing its clip.
            sfxAudioSource.PlayOneShot(audio);
        }
    }
}
