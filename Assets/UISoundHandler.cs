/*
 * Plays the button click effect and, on Start, the menu background music through
 * AudioManager.share, and passes StateButton state changes on to the sound on/off setting.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UISoundHandler : MonoBehaviour
{
    private static Action<bool>  SoundSwitched;

    private void Awake()
    {
        SignForEvents();
    }

    private void Start()
    {
        OnMenuLoaded();
    }

    private void OnDestroy()
    {
        StateButton.OnButtonStateChanged -= ChangeSoundState;
    }

    public void OnButtonClicked()
    {
        AudioManager.share.PlaySoundSFX(SOUND_NAME.Button);        
    }    

    private void OnMenuLoaded()
    {
        AudioManager.share.PlaySoundBackGround(SOUND_NAME.BG_Menu);
    }

    private void SignForEvents()
    {
        StateButton.OnButtonStateChanged += ChangeSoundState;
    }

    public static void ChangeSoundState(bool state)
    {
        AudioManager.share.SetSoundState(state);
    }   
}
