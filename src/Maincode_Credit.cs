using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Credits screen: navigation, like and bug-report buttons, reset prompt, and studio contact text
/// read from game config.
/// </summary>
public class Maincode_Credit : MonoBehaviour
{
	public Button buBack;                                                               // GO TO MENU
	public Button buLikeUs;                                                             // GO TO LINK URL WEBPAGE FACEBOOK
	public Button buBugReport;                                                          // SENT BUG REPORT TO STUDIO EMAIL

	public Button buResetGame;

	public Text txtStudio;                                                              // WE WIILL LINK TO INFOMATION IN GAMECONFIG.TXT
	public Text txtEmail;                                                               // WE WIILL LINK TO INFOMATION IN GAMECONFIG.TXT

	private void Start()
	{
		// SOUND OF SHOW 
		TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup, 1.0f);

		// SET CAM TO SEE CANVAS
		ThePopupManager.Instance.SetCameraToSeeCanvas();

		// TURN OFF POPUP LOADING
		ThePopupManager.Instance.ShowOffLoading();

		// BUTTON BACK
		buBack.onClick.AddListener(() =>
		{
			TheSceneManager.Instance.OpenScene(TheSceneManager.SCENE.Menu);
		});

		// LIKE US
		buLikeUs.onClick.AddListener(() =>
		{
			TheButtonManager.Instance.ButtonLike();
		});

		// BUG REPORT
		buBugReport.onClick.AddListener(() =>
		{
			TheButtonManager.Instance.SentBugReport();
		});

		// BUTTON RESET GAME
		buResetGame.onClick.AddListener(() =>
		{
			ButtonResetGame();
		});

		// ABOUT US
		txtEmail.text = "CONTACT US \n" + TheGameInfomation.Instance.GetValueGameConfig("email_contact").ToUpper ();
		// Config values are upper-cased for display.
		txtStudio.text = TheGameInfomation.Instance.GetValueGameConfig("name_studio").ToUpper ();
	}

	// WARNNING TO GAME PLAYER
	public void ButtonResetGame()
	{
		// The note content has to be set before the popup opens, so the popup shows the reset
		// warning.
		Note.SetContentForNote(Note.CONTENT.ResetGame);
		ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.Note);
	}
}
