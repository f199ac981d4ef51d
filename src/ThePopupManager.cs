/*
 * Persistent UI manager that owns one GameObject per popup kind and shows, hides and layers them
 * under its own transform. ShowPopup and the IE_Show coroutines move a popup to the last sibling
 * so it draws on top, usually with a popup sound. They also stop music for end-of-level screens.
 * The loading screen follows its own path: ShowLoading restarts it on top, ShowOffLoading plays
 * its exit animation before hiding it, and TurnOffAllPopup skips it. This lets a scene change
 * close every other popup while loading stays visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThePopupManager : MonoBehaviour {
    public static ThePopupManager Instance;
    [SerializeField]
    private GameObject _ShopCoinAndGem;
    [SerializeField]
    private GameObject _Quit;
    [SerializeField]
    private GameObject _Pause;
    [SerializeField]
    private GameObject _LevelComplete;
    [SerializeField]
    private GameObject _GameOver;
    [SerializeField]
    private GameObject _Setting;
    [SerializeField]
    private GameObject _Loading;
    [SerializeField]
    private GameObject _ShopItem;
    [SerializeField]
    private GameObject _Note;
    [SerializeField]
    private GameObject _InfoLevel;
    [SerializeField]
    private GameObject _Rating;
    [SerializeField]
    private GameObject _NewWorld;
    /// <summary>
    /// Fill image of the loading bar, which TheSceneManager reads to show load progress.
    /// </summary>
    public UnityEngine.UI.Image imaLoadingBar;

    /// <summary>
    /// Keys for ShowPopup and TurnOffPopup; each one maps to one serialized popup object.
    /// </summary>
    public enum POPUP {
        Pause,
        LevelComplete,
        Gameover,
        Setting,
        Loading,
        Quit,
        ShopCoinAndGem,
        ShopItem,
        Note,
        InfoLevel,
        Rating,
        NewWorld,
    }

    #region Awake and Ondestroy
    /// <summary>
    /// The first instance becomes the singleton; a later copy destroys its whole GameObject.
    /// </summary>
    private void Awake() {
        if (Instance == null) {
            Instance = this;
        }
        else {
            DestroyImmediate(this.gameObject);
            return;
        }

        // Only the first instance reaches this line, and it keeps the popups alive across scene
        // loads.
        DontDestroyOnLoad(this.gameObject);
    }
    /// <summary>
    /// Runs for any destroyed instance, including a duplicate, and clears the static reference
    /// only when it is this one.
    /// </summary>
    private void OnDestroy() {
        if (Instance == this) Instance = null;
    }
    #endregion

    //tham chiếu thông qua đối tượng
    private GameObject _objPopup;
    /// <summary>
    /// Plays the popup sound for every kind except LevelComplete and Loading, and stops the music
    /// for LevelComplete and Gameover. _objPopup keeps the last popup shown.
    /// </summary>
    public void ShowPopup(POPUP _popup) {
        switch (_popup) {
            case POPUP.Pause:
                TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup);
                _objPopup = _Pause;
                break;
            case POPUP.LevelComplete:
                _objPopup = _LevelComplete;
                TheMusicManager.Instance.Stop();
                break;
            case POPUP.Gameover:
                TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup);
                _objPopup = _GameOver;
                TheMusicManager.Instance.Stop();
                break;
            case POPUP.Setting:
                TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup);
                _objPopup = _Setting;
                break;
            case POPUP.Loading:
                _objPopup = _Loading;
                break;
            case POPUP.Quit:
                _objPopup = _Quit;
                TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup);
                break;
            case POPUP.ShopCoinAndGem:
                _objPopup = _ShopCoinAndGem;
                TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup);
                break;
            case POPUP.ShopItem:
                _objPopup = _ShopItem;
                TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup);
                break;
            case POPUP.Note:
                _objPopup = _Note;
                TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup);
                break;
            case POPUP.InfoLevel:
                _objPopup = _InfoLevel;
                TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup);
                break;
            case POPUP.Rating:
                _objPopup = _Rating;
                TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup);
                break;
            case POPUP.NewWorld:
                _objPopup = _NewWorld;
                TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup);
                break;
        }

        // Unity UI draws later siblings on top, so moving the popup last before activating it
        // makes it cover the popups shown earlier.
        _objPopup.transform.SetAsLastSibling();
        _objPopup.SetActive(true);
    }


    /// <summary>
    /// Switches this canvas to screen-space-camera mode with the camera on the object named "Main
    /// Camera", so an active object with that name and a Camera must exist in the loaded scene.
    /// </summary>
    public void SetCameraToSeeCanvas() {
        Camera _cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        this.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        this.GetComponent<Canvas>().worldCamera = _cam;
    }
    public void ShowLoading() {
        // Deactivating first makes the later SetActive(true) run the loading object's OnEnable
        // again even if it was already showing.
        _Loading.SetActive(false);
        _Loading.transform.SetAsLastSibling();
        _Loading.SetActive(true);
    }
    public void ShowOffLoading() {
        StartCoroutine(IeCloseLoadingUI(0.3f));
    }
    /// <summary>
    /// Waits 0.1 s, starts the Loading component's exit animation, then hides the object after
    /// _time (0.3 s when called from ShowOffLoading), all in unscaled time.
    /// </summary>
    IEnumerator IeCloseLoadingUI(float _time) {
        yield return new WaitForSecondsRealtime(0.1f);
        _Loading.GetComponent<Loading>().PlayLoadingOut();
        yield return new WaitForSecondsRealtime(_time);
        _Loading.SetActive(false);
    }

    /// <summary>
    /// Shows the level-complete popup with the popup sound after _time seconds of unscaled time, so
    /// the delay still passes during a pause.
    /// </summary>
    public IEnumerator IE_ShowLevelComplete(float _time) {
        yield return new WaitForSecondsRealtime(_time);
        TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup);
        _LevelComplete.transform.SetAsLastSibling();
        _LevelComplete.SetActive(true);
    }
    /// <summary>
    /// Works like IE_ShowLevelComplete, but for game over it stops the music and plays no popup
    /// sound.
    /// </summary>
    public IEnumerator IE_ShowGameOver(float _time) {
        yield return new WaitForSecondsRealtime(_time);
        TheMusicManager.Instance.Stop();
        _GameOver.transform.SetAsLastSibling();
        _GameOver.SetActive(true);
    }

    /// <summary>
    /// Plays the back-click sound first, then hides only the named popup.
    /// </summary>
    public void TurnOffPopup(POPUP _popup) {
        TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ClickBack);
        switch (_popup) {
            case POPUP.Pause:
                _Pause.SetActive(false);
                break;
            case POPUP.LevelComplete:
                _LevelComplete.SetActive(false);
                break;
            case POPUP.Gameover:
                _GameOver.SetActive(false);
                break;
            case POPUP.Setting:
                _Setting.SetActive(false);
                break;
            case POPUP.Loading:
                _Loading.SetActive(false);
                break;
            case POPUP.Quit:
                _Quit.SetActive(false);
                break;
            case POPUP.ShopCoinAndGem:
                _ShopCoinAndGem.SetActive(false);
                break;
            case POPUP.ShopItem:
                _ShopItem.SetActive(false);
                break;
            case POPUP.Note:
                _Note.SetActive(false);
                break;
            case POPUP.InfoLevel:
                _InfoLevel.SetActive(false);
                break;
            case POPUP.Rating:
                _Rating.SetActive(false);
                break;
            case POPUP.NewWorld:
                _NewWorld.SetActive(false);
                break;
        }
    }
    public void TurnOffAllPopup() {
        StartCoroutine(TurnAll());
    }
    /// <summary>
    /// After a 0.5 s unscaled delay, hides every active direct child except the loading screen.
    /// Reading the child count once is enough, because deactivating a child does not remove it.
    /// </summary>
    IEnumerator TurnAll() {
        yield return new WaitForSecondsRealtime(0.5f);
        int _total = this.transform.childCount;
        for (int i = 0; i < _total; i++) {
            if (this.transform.GetChild(i).gameObject.activeInHierarchy == true && this.transform.GetChild(i).gameObject != _Loading) {
                this.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Returns the shop-item popup object itself, so callers can act on it directly.
    /// </summary>
    public GameObject GetScreenItem() {
        return _ShopItem;
    }
}
