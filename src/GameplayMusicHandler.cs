/*
 * Holds the level's background track and a combat track on separate AudioSources and switches
 * between them on request, but only while the musicOn preference is 1.
 */
using UnityEngine;

public class GameplayMusicHandler : MonoBehaviour
{
    public static GameplayMusicHandler instance;
    public AudioSource backgroundPlayer, combatPlayer, enemyHitPlayer;

    AudioClip backgroundMusic, combatMusic, currClip;

    bool isCombatPlaying;

    private void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
        // The background clip is named after the selected level under Audio/Music, while combat
        // uses one shared clip.
        backgroundMusic = Resources.Load("Audio/Music/" + DataHandler.selectedLevel.levelName) as AudioClip;
        combatMusic = Resources.Load("Audio/Music/Combat") as AudioClip;

        backgroundPlayer.clip = backgroundMusic;
        combatPlayer.clip = combatMusic;

        // Starting and then pausing both sources leaves them loaded and paused, so SwitchMusic can
        // resume one and pause the other.
        combatPlayer.Play();
        backgroundPlayer.Play();

        combatPlayer.Pause();
        backgroundPlayer.Pause();
    }

    public void SwitchMusic(int music)
    {
        if (PlayerPrefs.GetInt("musicOn") == 1)
        {
            // 1 selects the background track and 2 the combat track. Each acts only when its
            // source is not already playing, and pauses the other source first.
            if (music == 1)
            {
                if (!backgroundPlayer.isPlaying) {
                    combatPlayer.Pause();
                    backgroundPlayer.Play();
                    float i = backgroundPlayer.volume;
                    for (; i < 1.0f; i += 0.15f * Time.deltaTime) {
                        backgroundPlayer.volume = i;
                    }
                }
            }
            if (music == 2)
            {
                if (!combatPlayer.isPlaying) {
                    backgroundPlayer.Pause();
                    combatPlayer.UnPause();
                    float i = combatPlayer.volume;
                    for (; i < 1.0f; i += 0.15f * Time.deltaTime) {
                        combatPlayer.volume = i;
                    }
                }
            }
        }
    }
}
