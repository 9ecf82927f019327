/*
 * Binds a UI Toggle to the music or sound volume of an AudioMixer, treating -80 as muted and 0 as
 * full volume. Start sets the toggle from the current mixer value, and the toggle callbacks write
 * 0 or -80 back; invert flips which toggle state means muted.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class UIAudioMuter : MonoBehaviour
{
    public AudioMixer mixer;
    private Toggle tog;
    public bool isMusic;
    public bool invert;
    // Use this for initialization
    void Start()
    {
        tog = GetComponent<Toggle>();
        float value;
        if (isMusic)
        {
            mixer.GetFloat("MusicVol", out value);
            if (invert)
                
                tog.isOn = value == -80 ? false : true;
            else
                tog.isOn = value == -80 ? true : false;
        }
        else
        {
            mixer.GetFloat("SoundVol", out value);
            if (invert)
                tog.isOn = value == -80 ? false : true;
            else
                tog.isOn = value == -80 ? true : false;
        }
    }

    public void ToggleMusicChannel(bool value)
    {
        // This reads tog.isOn, so Start must have run first; with invert set, an on toggle gives 0
        // and off gives -80.
        if (invert)
            mixer.SetFloat("MusicVol", tog.isOn ? 0 : -80);
        else
            mixer.SetFloat("MusicVol", tog.isOn ? -80 : 0);
    }

    public void ToggleSfxChannel(bool value)
    {
        if (invert)
            mixer.SetFloat("SoundVol", tog.isOn ? 0 : -80);
        else
            mixer.SetFloat("SoundVol", tog.isOn ? -80 : 0);
    }
}
