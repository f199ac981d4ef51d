/*
 * Drives the main menu scene: Start turns off the loading display, gives each of the eight buttons
 * a click handler, starts the soundtrack and launches a coroutine that reveals the menu step by
 * step. Most buttons hand off to TheButtonManager or open a scene through TheSceneManager. Play
 * goes through ButtonPlay, which picks the next scene from saved progress. The reveal coroutine
 * first hides every button and the title object, then shows them again one at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MainCode_Menu : MonoBehaviour {

    [SerializeField]
    private Button buQuit;
    [SerializeField]
    private Button buLike;
    [SerializeField]
    private Button buHome;
    [SerializeField]
    private Button buSetting;
    [SerializeField]
    private Button buShop;
    [SerializeField]
    private Button buPlay;
    [SerializeField]
    private Button buCredit;
    [SerializeField]
    private Button buStory;

    public GameObject objNameGame;
    public List<GameObject> LIST_UI_BUTTON;



    //Use this for initialization
    void Start()
    {
        ThePopupManager.Instance.ShowOffLoading();


        // Each listener looks up the manager's Instance only when the button is clicked, so that
        // manager only has to exist at click time.
        buQuit.onClick.AddListener(() =>
        {
            TheButtonManager.Instance.ButtonQuit();
        });

        buLike.onClick.AddListener(() =>
        {
            TheButtonManager.Instance.ButtonLike();
        });
        buHome.onClick.AddListener(() =>
        {
            TheButtonManager.Instance.ButtonHome();
        });
        buSetting.onClick.AddListener(() =>
        {
            TheButtonManager.Instance.ButtonSetting();
        });
        buShop.onClick.AddListener(() =>
        {
            TheButtonManager.Instance.ButtonShopItem();
        });
        buPlay.onClick.AddListener(() =>
        {
            ButtonPlay();
        });
        buCredit.onClick.AddListener(() =>
        {
            TheSceneManager.Instance.OpenScene(TheSceneManager.SCENE.Credit);
        });
        buStory.onClick.AddListener(() =>
        {
            TheSceneManager.Instance.OpenScene(TheSceneManager.SCENE.Story);
        });
        TheMusicManager.Instance.PlaySoundTrack(1.0f);


        // StartCoroutine runs Ie_UIEffect up to its first yield immediately, so all buttons and
        // the title are hidden within this call, before the camera setup below and before the menu
        // is first drawn.
        StartCoroutine(Ie_UIEffect());

        ThePopupManager.Instance.SetCameraToSeeCanvas();

    }
    private void ButtonPlay()
    {
        // A nonzero first star entry of the first world counts as the player having played before:
        // 0 sends them to Story, 3 sends them to LevelSelection.
        if (ThePlayerManager.Instance.LIST_WORLD[0].LIST_STAR[0] != 0)
        {
            TheSceneManager.Instance.OpenScene(TheSceneManager.SCENE.LevelSelection);
        }
        else
        {
            TheSceneManager.Instance.OpenScene(TheSceneManager.SCENE.Story);
        }
    }
    IEnumerator Ie_UIEffect()
    {
        buQuit.gameObject.SetActive(false);
        buLike.gameObject.SetActive(false);
        buHome.gameObject.SetActive(false);
        buSetting.gameObject.SetActive(false);
        buShop.gameObject.SetActive(false);
        buPlay.gameObject.SetActive(false);
        buCredit.gameObject.SetActive(false);
        buStory.gameObject.SetActive(false);
        objNameGame.SetActive(false);

        //SHOW
        yield return new WaitForSecondsRealtime(0.20f);
        TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup, 1.0f);
        objNameGame.SetActive(true);

        yield return new WaitForSecondsRealtime(0.20f);
        TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup, 1.0f);
        buPlay.gameObject.SetActive(true);

        yield return new WaitForSecondsRealtime(0.20f);
        TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup, 1.0f);
        buStory.gameObject.SetActive(true);

        yield return new WaitForSecondsRealtime(0.20f);
        TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup, 1.0f);
        buCredit.gameObject.SetActive(true);

        // From here on the buttons appear silently; only the title and the first three buttons
        // play the ShowPopup sound.
        yield return new WaitForSecondsRealtime(0.20f);
        buQuit.gameObject.SetActive(true);

        yield return new WaitForSecondsRealtime(0.20f);
        buLike.gameObject.SetActive(true);

        yield return new WaitForSecondsRealtime(0.20f);
        buHome.gameObject.SetActive(true);

        yield return new WaitForSecondsRealtime(0.20f);
        buSetting.gameObject.SetActive(true);

        yield return new WaitForSecondsRealtime(0.20f);
        buShop.gameObject.SetActive(true);
    }
}
