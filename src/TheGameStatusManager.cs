/*
 * Holds the level's status in one instance that is kept across scene loads, and ties each change
 * of status to its effects. Pausing sets Time.timeScale to 0 and shows the Pause popup, and
 * SetGamePlaying sets it back to 1. Game over and completion leave the time scale as it is, and
 * each starts its popup coroutine on this object with a one-second delay.
 */
using UnityEngine;

/// <summary>
/// The state of the level being played: playing, paused, over or complete.
/// </summary>
public class TheGameStatusManager : MonoBehaviour
{
    public static TheGameStatusManager Instance;

    public enum GAME_STATUS
    {
        Playing,
        Pause,
        GameOver,
        Complete,
    }

    public GAME_STATUS eGameStatus;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // A later copy removes its own object at once, so Instance stays on the first one.
            DestroyImmediate(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public void SetGamePlaying()
    {
        eGameStatus = GAME_STATUS.Playing;
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Time stops; the Pause popup's resume calls SetGamePlaying.
    /// </summary>
    public void SetGamePause()
    {
        eGameStatus = GAME_STATUS.Pause;
        Time.timeScale = 0f;
        ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.Pause);
    }

    public void SetGameGameOver()
    {
        eGameStatus = GAME_STATUS.GameOver;
        TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.GameOver);
        StartCoroutine(ThePopupManager.Instance.IE_ShowGameOver(1f));
    }

    public void SetGameComplete()
    {
        eGameStatus = GAME_STATUS.Complete;
        StartCoroutine(ThePopupManager.Instance.IE_ShowLevelComplete(1f));
    }
}
