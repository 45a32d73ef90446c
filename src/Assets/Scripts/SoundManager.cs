/*
 * Holds the in-game audio clips and sources; each play method does nothing unless
 * DataPass.audioSwitch is on.
 */
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager>
{
    public AudioClip hit;
    public AudioClip hitBlood;
    /// <summary>
    /// PlayerMove plays this clip with PlayOneShot on the character's AudioSource when an axe is
    /// thrown.
    /// </summary>
    public AudioClip weapon;
    public AudioClip eatSlice;

    public AudioSource Bgm;
    public AudioSource weaponAS;
    public AudioSource eatSliceAS;
    private void Awake()
    {
    }

    public void PlayGameBgm()
    {
        if (MonoSingleton<DataPass>.Instance.audioSwitch)
        {
            Bgm.Play();
        }
    }

    public void PlayWeaponSound()
    {
        if(MonoSingleton<DataPass>.Instance.audioSwitch)
        {
            weaponAS.Play();
        }
    }

    public void PlayEatSlice()
    {
        if(MonoSingleton<DataPass>.Instance.audioSwitch)
        {
            eatSliceAS.Play();
        }
    }
}
