/*
 * Handles the UI buttons from one persistent singleton, each forwarding to another manager. Pause
 * and resume go through TheGameStatusManager, popups through ThePopupManager, links and the
 * contact address come from the game config, and the ad reward goes through TheAdsManager.
 */
using UnityEngine;

/// <summary>
/// What the screens' buttons and the popups' own buttons do.
/// </summary>
public class TheButtonManager : MonoBehaviour
{
    public static TheButtonManager Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public void ButtonPause()
    {
        TheGameStatusManager.Instance.SetGamePause();
    }

    public void ButtonShopCoinEnGem()
    {
        ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.ShopCoinAndGem);
    }

    public void ButtonShopItem()
    {
        ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.ShopItem);
    }

    public void ButtonSetting()
    {
        ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.Setting);
    }

    public void ButtonQuit()
    {
        ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.Quit);
    }

    public void ButtonLike()
    {
        // The link is read from the gameconfig key link_like, so it can change without a code
        // change.
        Application.OpenURL(TheGameInfomation.Instance.GetValueGameConfig("link_like"));
    }

    public void ButtonHome()
    {
        Application.OpenURL(TheGameInfomation.Instance.GetValueGameConfig("link_home"));
    }

    public void SentBugReport()
    {
        // The mailto: scheme opens a mail app addressed to the config's email_contact value.
        Application.OpenURL("mailto:" + TheGameInfomation.Instance.GetValueGameConfig("email_contact"));
    }

    /// <summary>
    /// The coins and gems come only when the rewarded video was watched to its end.
    /// </summary>
    public void WatchAdsToGetFreeGemAndCoin()
    {
        TheAdsManager.Instance.ShowRewardedVideo(() =>
        {
            // Both amounts come from the config; int.Parse throws if a key is missing, because
            // GetValueGameConfig then returns null.
            ThePlayerManager.Instance.AddValue("current_coin", int.Parse(TheGameInfomation.Instance.GetValueGameConfig("free_coin_from_ads")));
            ThePlayerManager.Instance.AddValue("current_gem", int.Parse(TheGameInfomation.Instance.GetValueGameConfig("free_gem_from_ads")));
            // Saved only after both values are added, so one save writes both.
            TheGameInfomation.Instance.SavePlayerData();
            TheEventManager.EventCallUpdateCoinText();
            TheEventManager.EventCallUpdateGemText();
        });
    }

    // ------------------------ THE POPUPS' OWN BUTTONS ----------------------
    public void ButtonRevive()
    {
        // The Gameover popup closes only after the character is revived.
        Maincode_Gameplay.Instance._theCharacter.Revice();
        ThePopupManager.Instance.TurnOffPopup(ThePopupManager.POPUP.Gameover);
    }

    public void ButtonResume()
    {
        TheGameStatusManager.Instance.SetGamePlaying();
        ThePopupManager.Instance.TurnOffPopup(ThePopupManager.POPUP.Pause);
    }

    public void ButtonYesQuit()
    {
        // Application.Quit has no effect in the Unity Editor.
        Application.Quit();
    }

    /// <summary>
    /// TheSoundManager reads the flag only in Start, so the mute is set here directly.
    /// </summary>
    public void ButtonSound()
    {
        TheGameInfomation.Instance.SetSoundStatus(!TheGameInfomation.Instance.GetSoundStatus());
        // The flag means muted, so it maps straight onto mute: a never-saved 0 toggles to 1 and
        // mutes the sound.
        TheSoundManager.Instance._audioSource.mute = TheGameInfomation.Instance.GetSoundStatus();
    }

    public void ButtonMusic()
    {
        TheGameInfomation.Instance.SetMusicStatus(!TheGameInfomation.Instance.GetMusicStatus());
        // Same toggle as ButtonSound, applied to the music source and its music_mute flag.
        TheMusicManager.Instance._audioSource.mute = TheGameInfomation.Instance.GetMusicStatus();
    }
}
