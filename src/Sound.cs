using UnityEngine;

/// <summary>
/// Plays the game's clips, set in the inspector, through this object's AudioSource.
/// </summary>
public class Sound : MonoBehaviour
{
    public static Sound Instance;
    public AudioClip[] _SoundDie;
    public AudioClip[] _SoundSkill;
    public AudioClip[] _SoundFX;
    AudioSource _audio;

    void Awake()
    {
        Instance = this;
        _audio = GetComponent<AudioSource>();
    }

    public void PlaySoundDie()
    {
        _audio.PlayOneShot(_SoundDie[Random.Range(0, _SoundDie.Length)]);
    }

    public void PlaySoundSkill(int type)
    {
        _audio.PlayOneShot(_SoundSkill[type]);
    }

    public void PlaySoundFX(int index)
    {
        _audio.PlayOneShot(_SoundFX[index]);
    }
}
