/*
 * Boots the game: Awake creates any missing manager objects from prefabs. Start turns off the
 * loading display, then after a 1.2 s real-time pause plays a sound, and after another 3.0 s plays
 * a click sound and opens the Menu scene, 4.2 s in total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MainCode_Slash : MonoBehaviour
{

    //auto_Manager
    public List<GameObject> LIST_INIT_MANAGER;

    void Awake()
    {
        for (int i = 0; i < LIST_INIT_MANAGER.Count; i++)
        {
            // A manager is skipped when an active object with the prefab's name already exists;
            // the clone is renamed because Instantiate appends "(Clone)", which would make this
            // name check miss it on a later pass.
            if (GameObject.Find(LIST_INIT_MANAGER[i].name)==false)
            {
                GameObject _objManager=Instantiate(LIST_INIT_MANAGER[i]);
                _objManager.name = LIST_INIT_MANAGER[i].name;
            }
        }
        
    }
	// Use this for initialization
	void Start ()
    {
        ThePopupManager.Instance.ShowOffLoading();
        StartCoroutine(IeopenSceneMenu());
        ThePopupManager.Instance.SetCameraToSeeCanvas();
    }

    IEnumerator IeopenSceneMenu()
    {
        yield return new WaitForSecondsRealtime(1.2f);
        TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.TouchEatting_Gem, 1.0f);
        yield return new WaitForSecondsRealtime(3.0f);
        TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ClickBack, 1.0f);
        TheSceneManager.Instance.OpenScene(TheSceneManager.SCENE.Menu);
    }

}
