/*
 * Handles one level button: the level number is read from the child Text label, and a click either
 * starts that level or shows why it cannot. ButtonLevel skips the lock check when
 * TheGameInfomation.Instance.THIS_VERSION_FOR_TEST is true; otherwise a locked button only plays a
 * sound. In both cases the level must exist as a prefab under Resources before the Gameplay scene
 * opens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class TheLevel : MonoBehaviour {
    Button buThisButtonLevel;
    [SerializeField]
    private TheMap _TheMap;

    //BIEN LOCKED
    public bool bLockedLevel = true;
    void Start () {
        buThisButtonLevel = GetComponent<Button>();
        buThisButtonLevel.onClick.AddListener(() =>
        {
            ButtonLevel();
        });
        // Font size scales with screen height, so 1080 px gives 54.
        GetComponentInChildren<Text>().fontSize = (Screen.height / 20);
	}

	public int GetIndexOfLevel()
    {
        // The label must hold a plain integer; int.Parse throws a FormatException on any other
        // text.
        return int.Parse(GetComponentInChildren<Text>().text);
    }

    public void ButtonLevel()
    {
        if (TheGameInfomation.Instance.THIS_VERSION_FOR_TEST==true)
        {
            // Map and level numbers are 1-based here: iCURRENT_MAP 0 with label "3" checks
            // World/World_1/Level_3, and iCURRENT_LEVEL is stored zero-based as 2.
            if (CheckLevelExists(ThePlayerManager.Instance.iCURRENT_MAP + 1, GetIndexOfLevel()) == true)
            {
                TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.LevelButton, 1.0f);

                TheAnalytics.Instance.StartLevel(ThePlayerManager.Instance.iCURRENT_MAP + 1, GetIndexOfLevel());
                ThePlayerManager.Instance.iCURRENT_LEVEL = GetIndexOfLevel() - 1;
                TheSceneManager.Instance.OpenScene(TheSceneManager.SCENE.Gameplay);
            }
            else
            {
                Note.SetContentForNote(Note.CONTENT.LevelWasNotDesigned);
                ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.Note);
            }
        }
        else
        {
            if (bLockedLevel == true)
            {
                TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ClickBack, 1.0f);
            }
            else
            {
                if (CheckLevelExists(ThePlayerManager.Instance.iCURRENT_MAP + 1, GetIndexOfLevel()) == true)
                {
                    TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.LevelButton, 1.0f);
                    TheAnalytics.Instance.StartLevel(ThePlayerManager.Instance.iCURRENT_MAP + 1, GetIndexOfLevel());
                    ThePlayerManager.Instance.iCURRENT_LEVEL = GetIndexOfLevel() - 1;
                    TheSceneManager.Instance.OpenScene(TheSceneManager.SCENE.Gameplay);
                }
                else
                {
                    Note.SetContentForNote(Note.CONTENT.LevelWasNotDesigned);
                    ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.Note);
                }
            }
        }
    }

    public Image GetImage()
    {
        return gameObject.GetComponent<Image>();
    }
    public Text GetText()
    {
        return GetComponentInChildren<Text>();
    }
    private bool CheckLevelExists(int iMap, int iLevel)
    {
        // Resources.Load returns null when no prefab is at the path, and the bool test below turns
        // that into false.
        string stringPathLevel = "Level_" + iLevel;
        GameObject checkObjIsNotNull = Resources.Load<GameObject>("World/World_" + iMap+ "/" + stringPathLevel);
        if (checkObjIsNotNull)
        {
            return true;
        }
        else
            return false;
    }

}
