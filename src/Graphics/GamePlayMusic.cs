/*
 * Swaps the background track on the equalizer's music source in response to pause, resume, game
 * over and board-content events. currentMusic remembers the track to return to after a pause.
 * Board-driven changes go through ChangeMusic, which plays a transition sound and updates that
 * memory.
 */
using UnityEngine;
using IxroMex.Core;

namespace IxroMex.Graphics
{
  public class GamePlayMusic : MonoBehaviour
  {
    public SoundEqualizer soundEqualizer;

    public AudioClip matingTimeMusic;

    public AudioClip powerTimeMusic;

    public AudioClip gamePauseMusic;

    public AudioClip gameCompleteMusic;

    public AudioClip gameOverMusic;

    public AudioSource transitionSound;

    private AudioSource m_audioSource;

    private AudioClip defaultMusic;

    private AudioClip currentMusic;

    private void Start()
    {
      // Whatever clip the source holds at start is treated as the default track.
      m_audioSource = soundEqualizer.backgroundMusic;

      defaultMusic = m_audioSource.clip;
      currentMusic = defaultMusic;
    }

    private void OnEnable()
    {
      GameEventManager eventManager = GameManager.instance.eventManager;

      eventManager.onGameBoardUpdate.AddListener(OnGameBoardUpdate);
      eventManager.onGamePause.AddListener(OnGamePause);
      eventManager.onGameResume.AddListener(OnGameResume);
      eventManager.onGameOver.AddListener(OnGameOver);
    }

    private void OnDisable()
    {
      GameEventManager eventManager = GameManager.instance.eventManager;

      eventManager.onGameBoardUpdate.RemoveListener(OnGameBoardUpdate);
      eventManager.onGamePause.RemoveListener(OnGamePause);
      eventManager.onGameResume.RemoveListener(OnGameResume);
      eventManager.onGameOver.RemoveListener(OnGameOver);
    }

    private void OnGamePause(object sender, System.EventArgs args)
    {
      GamePauseEvent eventArgs = (GamePauseEvent)args;

      // Pauses raised with the companions manager as the reason leave the music playing; other
      // pauses save the current clip before switching to pause music.
      if (eventArgs.reason != "CompanionsManager")
      {
        currentMusic = m_audioSource.clip;
        m_audioSource.clip = gamePauseMusic;
        m_audioSource.Play();
      }
    }

    private void OnGameResume(object sender, System.EventArgs args)
    {
      // Playback restarts only when the clip actually differs, so a resume with no earlier music
      // change does not restart the track.
      if (m_audioSource.clip != currentMusic)
      {
        m_audioSource.clip = currentMusic;
        m_audioSource.Play();
      }
    }

    private void OnGameOver(object sender, System.EventArgs args)
    {
      GameOverEvent eventArgs = (GameOverEvent)args;

      m_audioSource.clip = eventArgs.complete ? gameCompleteMusic : gameOverMusic;
      m_audioSource.Play();
    }

    private void OnGameBoardUpdate(object sender, System.EventArgs args)
    {
      GameBoardUpdateEvent eventArgs = (GameBoardUpdateEvent)args;

      // Clearance items take priority over spawning accessories. The mating track only replaces
      // the default one, so while power music plays and only accessories remain, power music
      // continues until neither item is on the board.
      if (eventArgs.board.CountItems<ClearanceMatchingItem>() > 0)
      {
        if (m_audioSource.clip != powerTimeMusic)
        {
          ChangeMusic(powerTimeMusic);
        }
      }
      else if (eventArgs.board.CountItems<SpawningAccessoryItem>() > 0)
      {
        if (m_audioSource.clip == defaultMusic)
        {
          ChangeMusic(matingTimeMusic);
        }
      }
      else if (m_audioSource.clip != defaultMusic)
      {
        ChangeMusic(defaultMusic);
      }
    }

    private void ChangeMusic(AudioClip newMusic)
    {
      transitionSound.Play();

      m_audioSource.clip = newMusic;
      currentMusic = newMusic;
      m_audioSource.Play();
    }
  }
}
