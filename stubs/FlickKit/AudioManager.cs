/*
 * Stand-in for the kit's AudioManager: nothing is played; it keeps whether sound is on and logs
 * each switch. The first one is shared and lives across scenes; a later one removes itself.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager share;

    private bool _isSoundOn = true;

    public bool IsBGMusicOn
    {
        get { return _isSoundOn; }
    }

    private void Awake()
    {
        if (share != null && share != this)
        {
            Destroy(gameObject);
            return;
        }
        share = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySoundSFX(SOUND_NAME soundName)
    {
    }

    public void PlaySoundBackGround(SOUND_NAME soundName)
    {
    }

    public void SetSoundState(bool state)
    {
        _isSoundOn = state;
        Debug.Log("Sound " + (state ? "on" : "off"));
    }
}
