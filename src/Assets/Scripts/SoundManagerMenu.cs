/*
 * Plays menu music, end music, result sounds and button sounds from assigned AudioSources, each
 * only while DataPass.audioSwitch is on. The object is kept across scene loads.
 */
using UnityEngine;

public class SoundManagerMenu : MonoSingleton<SoundManagerMenu>
{
    public AudioSource button;

    public AudioSource menuBgm;
    public AudioSource endBgm;

    public AudioSource win;
    public AudioSource fail;
    public AudioSource timeOver;

    public AudioSource getMoney;

    private void Awake()
    {
        DontDestroyOnLoad(transform);
    }

    public void PlayGetMoney()
    {
        if (MonoSingleton<DataPass>.Instance.audioSwitch)
        {
            getMoney.Play();
        }
    }

    public void PlayButtonSound()
    {
        // Skipping while the button sound is still playing stops rapid clicks from restarting it.
        if(MonoSingleton<DataPass>.Instance.audioSwitch && !button.isPlaying)
        {
            button.Play();
        }
    }

    public void PlayMenuBgm()
    {
        if (MonoSingleton<DataPass>.Instance.audioSwitch)
        {
            menuBgm.Play();
        }
    }

    public void PlayEndBgm()
    {
        if(MonoSingleton<DataPass>.Instance.audioSwitch)
        {
            endBgm.Play();
        }
    }

    public void PlayWinSound()
    {
        if (MonoSingleton<DataPass>.Instance.audioSwitch)
        {
            win.Play();
        }
    }
    public void PlayFailSound()
    {
        if (MonoSingleton<DataPass>.Instance.audioSwitch)
        {
            fail.Play();
        }
    }

    public void StopAllBgm()
    {
        // Stops both music sources whatever the audio switch is; PlayerDataSave calls this when
        // sound is turned off.
        menuBgm.Stop();
        endBgm.Stop();
    }
}
