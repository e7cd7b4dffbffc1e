/*
 * Mutes or restores all game audio by setting Unity's global listener volume to zero or one.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    private bool isMute;

    public void Mute()
    {
        // Sources keep playing while silenced, so UnMute resumes sound mid-track.
        AudioListener.volume = 0;
    }

    public void UnMute()
    {
        AudioListener.volume = 1;
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
