using UnityEngine;

/// <summary>
/// Plays the sound effects and the music. One instance lives across scenes; a later copy destroys
/// itself. Nothing sounds while pause is set (the footer's sound button).
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public static bool pause;
    public static AudioSource audioSource;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
        audioSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        ChangeBGM("normal");
    }

    public void SoundSE(string seName)
    {
        if (pause == false)
        {
            audioSource.PlayOneShot(Resources.Load<AudioClip>("SE/" + seName));
        }
    }

    /// <summary>
    /// The clip is set while muted too, so that unmuting plays the current music.
    /// </summary>
    public void ChangeBGM(string bgmName)
    {
        audioSource.clip = Resources.Load<AudioClip>("BGM/" + bgmName);

        if (pause == false)
        {
            audioSource.Play();
        }
    }
}
