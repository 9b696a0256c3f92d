using UnityEngine;

/// <summary>
/// Persistent sound player from the main menu: one-shot effects on sfx, music on bgMusic, both at
/// the saved volumes.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public enum AllSounds
    {
        BUTTON, BUYFURNITURE, CHOOSE_FURNITURE, CONFIRM, FIVEMOVESLEFT, FURNITURE_CLICK, NOTENOUGHCOINSGEMS, STARS
    }

    public enum AllMusics
    {
        ROOM, MATCHTHREE
    }

    public static AudioManager instance;
    public AudioSource sfx;
    public AudioSource bgMusic;

    public AudioClip button, buyFurniture, chooseFurniture, confirm, fiveMovesLeft, furnitureClick, notEnoughCoinsGems, stars;
    public AudioClip roomMusic, matchThreeMusic;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        UpdateSFXVolume();
        UpdateMusicVolume();
    }

    void Start()
    {
        PlayMusic(AllMusics.ROOM);
    }

    public void PlayOneShot(AllSounds sound)
    {
        // Clips in the order of AllSounds.
        AudioClip[] clips = { button, buyFurniture, chooseFurniture, confirm, fiveMovesLeft, furnitureClick, notEnoughCoinsGems, stars };
        AudioClip clip = clips[(int)sound];
        if (clip != null)
        {
            sfx.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// The music already playing goes on without restarting.
    /// </summary>
    public void PlayMusic(AllMusics music)
    {
        AudioClip clip = music == AllMusics.ROOM ? roomMusic : matchThreeMusic;
        if (bgMusic.clip == clip && bgMusic.isPlaying)
        {
            return;
        }
        bgMusic.clip = clip;
        bgMusic.Play();
    }

    public void UpdateSFXVolume()
    {
        sfx.volume = GameConstants.SFXVolume;
    }

    public void UpdateMusicVolume()
    {
        bgMusic.volume = GameConstants.MusicVolume;
    }
}
