/*
 * Stand-in for the kit's AudioManager: nothing is played; it keeps whether sound is on and logs
 * each switch.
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
        share = this;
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
