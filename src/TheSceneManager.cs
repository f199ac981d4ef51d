/*
 * Persistent scene loader. OpenScene closes popups, shows the loading screen and loads a scene by
 * its enum name in the background, filling the loading bar with progress. The scene activates only
 * after the bar is shown full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TheSceneManager : MonoBehaviour {
    public static TheSceneManager Instance;
    /// <summary>
    /// Each value's ToString is passed as the scene name, so the names must match the scene names
    /// exactly.
    /// </summary>
    public enum SCENE {
        Slash,
        Menu,
        LevelSelection,
        Gameplay,
        Credit,
        Story,
    }

    AsyncOperation _scene;

    #region Awake, OnDestroy
    private void Awake() {
        if (Instance == null) {
            Instance = this;
        }
        else {
            DestroyImmediate(this.gameObject);
            return;
        }

        // A duplicate destroys its whole GameObject and stops here.
        DontDestroyOnLoad(this);

    }
    private void OnDestroy() {
        if (Instance == this) Instance = null;
    }
    #endregion
    public void OpenScene(SCENE _nameScene) {
        // No click sound plays while the current scene is Slash.
        if (Application.loadedLevelName!="Slash") {
            TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ClickButton);
        }
        
        ThePopupManager.Instance.TurnOffAllPopup();
        ThePopupManager.Instance.ShowLoading();
        StartCoroutine(IeLoadScene(_nameScene.ToString(), ThePopupManager.Instance.imaLoadingBar));
    }
    IEnumerator IeLoadScene(string _strScene, UnityEngine.UI.Image _slide) {
        _slide.fillAmount = 0;
        yield return new WaitForSecondsRealtime(0.5f);
        _scene = SceneManager.LoadSceneAsync(_strScene);
        // With activation held back, Unity stops progress at 0.9 and isDone stays false until
        // activation is allowed.
        _scene.allowSceneActivation = false;
        while (!_scene.isDone) {
            _slide.fillAmount = _scene.progress;
            // At 0.9 the bar jumps to full and waits 0.2 s unscaled before activation is allowed;
            // the loop keeps yielding until isDone.
            if (_scene.progress >= 0.9f) {
                _slide.fillAmount = 1f;
                yield return new WaitForSecondsRealtime(0.2f);
                _scene.allowSceneActivation = true;
            }
            yield return null;
        }

    }
}
