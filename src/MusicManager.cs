/*
 * Creates six AudioSources on this object in Start, each loaded from Resources, and plays them on
 * request. Update stops playing sources whenever the mutedMusic or mutedSound PlayerPrefs string
 * equals "Off". MuteMusic and MuteSounds stop or start sources and set public flags, while MuteAll
 * and UnMute toggle the mute property instead. Play methods called before Start runs hit
 * unassigned fields.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    AudioSource riseSound, coinSound, clickSound, healthSound, gameMusic, battleMusic;
    public bool mutedMusic;
    public bool mutedSound;
    // Start is called before the first frame update
    void Start()
    {
        riseSound = gameObject.AddComponent<AudioSource>();
        // The as cast gives a null clip if the asset is missing or is not an AudioClip.
        riseSound.clip = Resources.Load("SFX/Rise01") as AudioClip;

        coinSound = gameObject.AddComponent<AudioSource>();
        coinSound.clip = Resources.Load("SFX/Coin01") as AudioClip;

        gameMusic = gameObject.AddComponent<AudioSource>();
        gameMusic.clip = Resources.Load("Music/music") as AudioClip;
        gameMusic.loop = true;

        battleMusic = gameObject.AddComponent<AudioSource>();
        battleMusic.clip = Resources.Load("Music/battleThemeA") as AudioClip;
        battleMusic.loop = true;

        healthSound = gameObject.AddComponent<AudioSource>();
        healthSound.clip = Resources.Load("SFX/healthSound") as AudioClip;

        clickSound = gameObject.AddComponent<AudioSource>();
        clickSound.clip = Resources.Load("SFX/click") as AudioClip;


    }

    private void Update()
    {
        // This is checked every frame, so while a key reads "Off", any sound started by a Play
        // method is stopped within a frame.
        if (PlayerPrefs.GetString("mutedMusic") == "Off")
        {
            gameMusic.Stop();
            battleMusic.Stop();
        }
        if (PlayerPrefs.GetString("mutedSound") == "Off")
        {
            riseSound.Stop();
            clickSound.Stop();
            coinSound.Stop();
            healthSound.Stop();
        }
    }

    public void PlayRiseSound()
    {
        riseSound.Play();
    }
    public void PlayCoinSound()
    {
        coinSound.Play();
    }

    public void PlayHealthSound()
    {
        healthSound.Play();
    }

    /// <summary>
    /// Stopping the other track first keeps at most one of the two loops playing.
    /// </summary>
    public void PlayGameMusic()
    {
        battleMusic.Stop();
        gameMusic.Play();
    }
    public void PlayBattleMusic()
    {
        gameMusic.Stop();
        battleMusic.Play();
    }

    public void PlayClickSound()
    {

        clickSound.Play();
    }


    public void MuteMusic(bool value)
    {
        if (value == true)
        {
            gameMusic.Stop();
            battleMusic.Stop();
            mutedMusic = true;
            Debug.Log("wyciszylem muzyke");
        }
        else
        {
            PlayGameMusic();
            mutedMusic = false;
            Debug.Log("wlaczylem muzyke");
        }
    }
    public void MuteSounds(bool value)
    {
        if (value == true)
        {
            riseSound.Stop();
            clickSound.Stop();
            coinSound.Stop();
            healthSound.Stop();
            mutedSound = true;
            Debug.Log("wyciszylem muzyke");
        }
        else
        {
            // Unmuting plays each of the four effects once, so all four are heard together.
            PlayCoinSound();
            PlayRiseSound();
            PlayHealthSound();
            PlayClickSound();
            mutedSound = false;
            Debug.Log("wlaczylem muzyke");
        }
    }
    public void MuteAll()
    {
        // Only the two music sources and the rise and coin effects are muted here; UnMute clears
        // the same four.
        gameMusic.mute = true;
        battleMusic.mute = true;
        riseSound.mute = true;
        coinSound.mute = true;
    }

    public void UnMute()
    {
        gameMusic.mute = false;
        coinSound.mute = false;
        riseSound.mute = false;
        battleMusic.mute = false;
    }
}
