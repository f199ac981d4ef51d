/*
 * Shows one of five fixed messages in the note popup and, for the reset message, clears the stars
 * on OK. Callers store the choice with the static SetContentForNote before they show the popup,
 * and both OnEnable and ButtonOK read it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the note popup: SetContentForNote chooses the message it shows when it opens.
/// </summary>
public class Note : MonoBehaviour
{
    public enum CONTENT
    {
        HaveNotEnoughtGem,
        HaveNotEnoughtCoin,
        LevelWasNotDesigned,
        ResetGame,
        NeedOneStar,
    }

    /// <summary>
    /// Static, so the choice carries over between showings; if it was never set, it holds the first
    /// value, HaveNotEnoughtGem.
    /// </summary>
    private static CONTENT eContent;

    public Text txtContent;

    public static void SetContentForNote(CONTENT _eContent)
    {
        eContent = _eContent;
    }

    private void OnEnable()
    {
        // The text is set only when the popup is enabled, so a later SetContentForNote call
        // changes nothing until the popup reopens.
        switch (eContent)
        {
            case CONTENT.HaveNotEnoughtGem:
                txtContent.text = "YOU DO NOT HAVE ENOUGH GEMS!";
                break;
            case CONTENT.HaveNotEnoughtCoin:
                txtContent.text = "YOU DO NOT HAVE ENOUGH COINS!";
                break;
            case CONTENT.LevelWasNotDesigned:
                txtContent.text = "THIS LEVEL IS COMING SOON!";
                break;
            case CONTENT.ResetGame:
                txtContent.text = "ALL YOUR STARS WILL BE CLEARED!";
                break;
            case CONTENT.NeedOneStar:
                txtContent.text = "COLLECT AT LEAST ONE STAR TO FINISH THE LEVEL!";
                break;
        }
    }

    /// <summary>
    /// The reset note clears every star and saves before it closes.
    /// </summary>
    public void ButtonOK()
    {
        if (eContent == CONTENT.ResetGame)
        {
            // The stars are cleared before SaveStar runs, so SaveStar writes the lists as
            // ClearListStar left them.
            ThePlayerManager.Instance.ClearListStar();
            TheGameInfomation.Instance.SaveStar();
        }
        ThePopupManager.Instance.TurnOffPopup(ThePopupManager.POPUP.Note);
    }
}
