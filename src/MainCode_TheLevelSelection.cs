/*
 * Runs the level selection screen, which shows one map at a time from the children of
 * GROUP_OF_MAPS. Awake registers the first instance as Instance and indexes the maps. Start wires
 * the buttons, raises the coin and gem events so the handlers subscribed in OnEnable fill the
 * counters, and schedules ShowCurrentMap, which opens the first incomplete map and hides the
 * loading display. ShowMap is the one place that switches maps, and it writes the chosen index to
 * ThePlayerManager.iCURRENT_MAP, which TheLevel reads when starting a level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainCode_TheLevelSelection : MonoBehaviour
{
    public static MainCode_TheLevelSelection Instance;
    //TAO EVENT CACH GOI HAM UPDATE UI

    [SerializeField]
    private Button buBack;
    [SerializeField]
    private Button buSetting;
    [SerializeField]
    private Button buShop;
    [SerializeField]
    private Button buNextMap;
    [SerializeField]
    private Button buPreMap;
    [SerializeField]
    private Button buBugReport;
    [SerializeField]
    private Button buAddCoin;
    [SerializeField]
    private Button buAddGem;
    [SerializeField]
    private Button buFreeGemAndCoin;

    [Space(20)]
    public Text txtCoinCounter;
    public Text txtGemCoutnter;
    public Text txtNameMap;
    public Text txtStarCounter;

    //MANAGER MAPS VA IF MAPS LIST
    [Space(20)]
    [Tooltip("Tranform chua cac maps")]
    [SerializeField]
    private Transform GROUP_OF_MAPS;

    public GameObject SCREEN_LOCKED;

    [Space(20)]
    [SerializeField]
    [Tooltip("Auto_Tong so map co trong game")]
    private int iMaxNumberOfMap;

    [Space(20)]
    public List<Sprite> LIST_SPRITER_LEVEL_BUTTON;
    public Sprite CURRENT_SPRITER_LEVEL;

    //Kiem soat index map
    private int INDEX_OF_MAPS;


    [Space(20)]
    public List<GameObject> LIST_MAPS;

    public RuntimeAnimatorController _runtimeAnimatorButtonLever;

    private void Awake()
    {
        if (Instance==null)
        {
            Instance = this;
        }
        iMaxNumberOfMap = GROUP_OF_MAPS.childCount;
        // Assumes LIST_MAPS starts empty, so list position i matches child i and the INDEX_OF_MAP
        // written on its TheMap.
        for (int i = 0; i < iMaxNumberOfMap; i++)
        {
            LIST_MAPS.Add(GROUP_OF_MAPS.GetChild(i).gameObject) ;
            LIST_MAPS[i].GetComponent<TheMap>().INDEX_OF_MAP = i;
        }
    }
    void Start ()
    {
        ThePopupManager.Instance.SetCameraToSeeCanvas();



        TheMusicManager.Instance.PlaySoundTrack(1.0f);

        //Add evend
        buNextMap.onClick.AddListener(() =>
        {
            ButtonNextMap();
        });
        buPreMap.onClick.AddListener(() =>
        {
            ButtonPreMap();
        });
        buBack.onClick.AddListener(() =>
        {
            ButtonBack();
        });

        buSetting.onClick.AddListener(() =>
        {
            TheButtonManager.Instance.ButtonSetting();
        });

        buShop.onClick.AddListener(() =>
        {
            TheButtonManager.Instance.ButtonShopItem();
        });

        buBugReport.onClick.AddListener(() =>
        {
            TheButtonManager.Instance.SentBugReport();
        });
        buAddCoin.onClick.AddListener(() =>
        {
            TheButtonManager.Instance.ButtonShopCoinEnGem();
        });
        buAddGem.onClick.AddListener(() =>
        {
            TheButtonManager.Instance.ButtonShopCoinEnGem();
        });
        buFreeGemAndCoin.onClick.AddListener(() =>
        {
            TheButtonManager.Instance.WatchAdsToGetFreeGemAndCoin();
        });
        //gui len cac gia tri ve ben ngoai

        //GUI UI DE THAY DOI NEU CO GAME AM THANH
        TheEventManager.EventCallUpdateCoinText();
        // Like the coin event above, this relies on OnEnable having run before Start, so
        // UpdateGemText is already subscribed and fills the counter now.
        TheEventManager.EventCallUpdateGemText();

        // Invoke takes the method by name and waits in scaled time, so renaming ShowCurrentMap
        // without updating this string stops it from being called.
        Invoke("ShowCurrentMap", 0.2f);
    }

    void ShowCurrentMap()
    {
        // SET CURRENT MAP TREN SCREEN
        for (int i = 0; i < LIST_MAPS.Count; i++)
        {
            // The index is set before the test, so the loop stops on the first incomplete map, or
            // stays on the last map when all are complete: completion [true, true, false] ends at
            // 2, and [true, true, true] also ends at 2.
            INDEX_OF_MAPS = i;
            if (LIST_MAPS[i].GetComponent<TheMap>().bCompleteMap)
            {
                continue;
            }
            else
            {
                break;
            }
        }
        ShowMap(INDEX_OF_MAPS);

        //SHOW popup new world
        if (ThePlayerManager.Instance.LIST_WORLD[INDEX_OF_MAPS].LIST_STAR[0] == 0 && NewWorld.bShowed == false)
        {
            ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.NewWorld);
            NewWorld.bShowed = true;
        }


        ThePopupManager.Instance.ShowOffLoading();
    }
    #region GetEvent
    void OnEnable()
    {
        // Subscribing here and removing in OnDisable keeps the static events from updating this
        // screen's texts while it is disabled or destroyed.
        TheEventManager.OnUpdateCoinText += UpdateCoinText;
        TheEventManager.OnUpdateGemText += UpdateGemText;
    }

    void OnDisable()
    {
        TheEventManager.OnUpdateCoinText -= UpdateCoinText;
        TheEventManager.OnUpdateGemText -= UpdateGemText;
    }
    #endregion

    private void ButtonBack()
    {
        TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ClickBack, 1.0f);
        TheSceneManager.Instance.OpenScene(TheSceneManager.SCENE.Menu);
    }


    private void ButtonNextMap()
    {
        TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ShowPopup, 1.0f);
        INDEX_OF_MAPS++;
        // Wraps forward: with 4 maps, index 3 goes to 0.
        if (INDEX_OF_MAPS >= iMaxNumberOfMap)
        {
            INDEX_OF_MAPS = 0;
        }
        ShowMap(INDEX_OF_MAPS);
    }
    private void ButtonPreMap()
    {
        TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ButtonBackMap, 1.0f);
        INDEX_OF_MAPS--;
        // Wraps backward: with 4 maps, index 0 goes to 3.
        if (INDEX_OF_MAPS < 0)
        {
            INDEX_OF_MAPS = iMaxNumberOfMap - 1;
        }
        ShowMap(INDEX_OF_MAPS);
    }



    private void ShowMap(int _index)
    {
        // TheLevel reads this value to build its resource path and its analytics map number; Init
        // runs on every activation, including revisits.
        ThePlayerManager.Instance.iCURRENT_MAP = _index;
        for (int i = 0; i < LIST_MAPS.Count; i++)
        {
            if (i == _index)
            {
                LIST_MAPS[i].SetActive(true);
                LIST_MAPS[i].GetComponent<TheMap>().Init();

                // Map i and LIST_WORLD entry i are taken to be the same world, so the child order
                // under GROUP_OF_MAPS must match the world list order.
                txtNameMap.text = ThePlayerManager.Instance.LIST_WORLD[i].strNameOfWorld.ToUpper();
            }
            else
            {
                LIST_MAPS[i].SetActive(false);
            }
        }
    }
    #region SCRIPT CUA EVENT
    private void UpdateCoinText()
    {
        txtCoinCounter.text = ThePlayerManager.Instance.GetValue("current_coin").ToString();
    }
    private void UpdateGemText()
    {
        txtGemCoutnter.text = ThePlayerManager.Instance.GetValue("current_gem").ToString();
    }
    #endregion
}
