/*
 * Holds the game's sound and music switches and plays through two AudioSources. Awake loads both
 * switches from PlayerPrefs, defaulting to on, and publishes the instance. SetSound and SetMusic
 * flip a switch, save it and update a button sprite. UpdateMusicButton also starts or stops the
 * music source to match. ChangeMusic picks the start or game track but does nothing while music is
 * off.
 */
using Lean;
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance = null;
    /// <summary>
    /// Null until an instance runs Awake; nothing creates one on demand.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            return instance;
        }
    }

    const string MusicOpenOrClose = "MusicOpenOrClose";
    const string SoundsOpenOrClose = "SoundsOpenOrClose";

    public AudioSource soundSource;
    public AudioSource musicSource;
    public AudioClip clickSound;
    public AudioClip startMusic;
    public AudioClip gameMusic;

    public Sprite soundNormalImage;
    public Sprite soundDisableImage;

    public Sprite musicNormalImage;
    public Sprite musicDisableImage;

    bool isSoundOpened = true;
    bool isMusicOpened = true;

    void Awake()
    {
        // A missing key reads as 1, so sound and music start switched on.
        isSoundOpened = PlayerPrefs.GetInt(SoundsOpenOrClose, 1) != 0;
        isMusicOpened = PlayerPrefs.GetInt(MusicOpenOrClose, 1) != 0;

        instance = this;
    }

    /// <summary>
    /// Plays on the caller's own AudioSource; the AudioClip overload uses the shared soundSource
    /// instead.
    /// </summary>
    public void PlaySound(AudioSource sound)
    {
        if (isSoundOpened && sound != null)
        {
            sound.Play();
        }
    }

    public void PauseSound(AudioSource sound)
    {
        if (sound != null)
        {
            sound.Pause();
        }
    }

    public void PlaySound(AudioClip sound)
    {
        if (isSoundOpened && sound != null)
        {
            // PlayOneShot lets effects overlap on one source without cutting each other off.
            soundSource.PlayOneShot(sound);
        }
    }

    public void PlayClickSound()
    {
        if (isSoundOpened)
        {
            soundSource.PlayOneShot(clickSound);
        }
    }

    public void SetSound(Button bt)
    {
        isSoundOpened = !isSoundOpened;
        PlayerPrefs.SetInt(SoundsOpenOrClose, (isSoundOpened ? 1 : 0));

        UpdateSoundButton(bt);
    }

    public void ChangeMusic(MusicType type)
    {
        if (!isMusicOpened)
        {
            return;
        }

        // Any other MusicType keeps the current clip and volume but still calls Play.
        if (type == MusicType.MusicGame)
        {
            musicSource.clip = gameMusic;
            musicSource.volume = 0.6f;
        }
        else if (type == MusicType.MusicStart)
        {
            musicSource.clip = startMusic;
            musicSource.volume = 1.0f;
        }

        musicSource.Play();
    }

    public void SetMusic(Button bt)
    {
        isMusicOpened = !isMusicOpened;
        PlayerPrefs.SetInt(MusicOpenOrClose, (isMusicOpened ? 1 : 0));

        UpdateMusicButton(bt);
    }

    public void UpdateMusicButton(Button bt)
    {
        if (isMusicOpened)
        {
            bt.image.sprite = musicNormalImage;
        }
        else
        {
            bt.image.sprite = musicDisableImage;
        }

        // When music is switched back on, the source plays whatever clip it last held.
        if (isMusicOpened)
        {
            if (!musicSource.isPlaying)
            {
                musicSource.Play();
            }
        }
        else
        {
            if (musicSource.isPlaying)
            {
                musicSource.Stop();
            }
        }
    }

    public void UpdateSoundButton(Button bt)
    {
        if (isSoundOpened)
        {
            bt.image.sprite = soundNormalImage;
        }
        else
        {
            bt.image.sprite = soundDisableImage;
        }
    }
}
