/*
 * Shows the level-complete screen. Each time the object is enabled, it rolls a coin and gem bonus
 * from the star result, credits and saves that bonus, and records the level's stars. It then runs
 * a realtime coroutine that counts up the collected and bonus amounts, reveals the earned stars,
 * plays the win effects and may open the rating popup. All state changes happen in OnEnable before
 * the animation starts, and the coroutine only updates text, sound and effects. The four buttons
 * are wired once in Start and open the gameplay, level selection or menu scene, or the shop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using static ThePopupManager;
using static TheSceneManager;

public class Complete : MonoBehaviour
{
    [SerializeField]
    private Button buReplay;
    [SerializeField]
    private Button buMap;
    [SerializeField]
    private Button buHome;
    [SerializeField]
    private Button buShop;

    [SerializeField]
    private Image[] LIST_STAR;
    
    /// <summary>
    /// Số coin thu thập bên dưới map
    /// </summary>
    [SerializeField]
    private Text txtBonusCoin;

    [SerializeField]
    private Text txtCollectedCoin;

    [SerializeField]
    private Text txtCollectedGem;

    [SerializeField]
    private Text txtBonusGem;

    [SerializeField]
    private Text txtTitle;

    /// <summary>
    /// Là số coin cộng thêm vào thuộc tính Coin của player
    /// </summary>
    private int iBonusCoin;

    private int iBonusGem;


    public GameObject objEffCoinExplosion;

    /// <summary>
    /// Miễn hiển thị rating lại nhiều lần khi replay 1 màn chơi
    /// </summary>
    private static bool bShowedRating = false;

    /// <summary>
    /// Listeners are added only here, and Start runs once per component, so showing this screen
    /// again for another victory does not stack duplicate handlers.
    /// </summary>
    private void Start()
    {
        buReplay.onClick.AddListener(() =>
        {
            TheSceneManager.Instance.OpenScene(SCENE.Gameplay);
        });

        buMap.onClick.AddListener(() =>
        {
            TheSceneManager.Instance.OpenScene(SCENE.LevelSelection);
        });

        buHome.onClick.AddListener(() =>
        {
            TheSceneManager.Instance.OpenScene(SCENE.Menu);
        });

        buShop.onClick.AddListener(() =>
        {
            TheButtonManager.Instance.ButtonShopItem();
        });
    }

    /// <summary>
    /// Runs on every activation, so each time the screen is shown a new bonus is rolled and added
    /// to the saved currency.
    /// </summary>
    private void OnEnable()
    {
        //Hiển thị Level:  ThePlayerManager.Instance.iCURRENT_MAP
        txtTitle.text = ThePlayerManager.Instance.LIST_WORLD[ThePlayerManager.Instance.iCURRENT_MAP].strNameOfWorld.ToUpper() + " - LEVEL " + (ThePlayerManager.Instance.iCURRENT_LEVEL + 1);

        // Stars of 3 and 2 have their own bonus ranges, and any other value, including 0, uses the
        // 1-star range. Random.Range with int arguments excludes the max, so min 10 and max 20
        // give 10 through 19, and equal bounds always give the min.
        if (ThePlayerManager.Instance.iCURRENT_STAR == 3)
        {
            iBonusCoin = Random.Range(ThePlayerManager.Instance.GetBonusMinValue("bonus_coin_3star"), ThePlayerManager.Instance.GetBonusMaxValue("bonus_coin_3star"));
            iBonusGem = Random.Range(ThePlayerManager.Instance.GetBonusMinValue("bonus_gem_3star"), ThePlayerManager.Instance.GetBonusMaxValue("bonus_gem_3star"));
        }
        else if (ThePlayerManager.Instance.iCURRENT_STAR == 2)
        {
            iBonusCoin = Random.Range(ThePlayerManager.Instance.GetBonusMinValue("bonus_coin_2star"), ThePlayerManager.Instance.GetBonusMaxValue("bonus_coin_2star"));
            iBonusGem = Random.Range(ThePlayerManager.Instance.GetBonusMinValue("bonus_gem_2star"), ThePlayerManager.Instance.GetBonusMaxValue("bonus_gem_2star"));
        }
        else
        {
            iBonusCoin = Random.Range(ThePlayerManager.Instance.GetBonusMinValue("bonus_coin_1star"), ThePlayerManager.Instance.GetBonusMaxValue("bonus_coin_1star"));
            iBonusGem = Random.Range(ThePlayerManager.Instance.GetBonusMinValue("bonus_gem_1star"), ThePlayerManager.Instance.GetBonusMaxValue("bonus_gem_1star"));
        }

        ThePlayerManager.Instance.AddValue("current_coin", iBonusCoin);
        ThePlayerManager.Instance.AddValue("current_gem", iBonusGem);

        // Saving right after AddValue keeps the bonus even if the player leaves before the
        // count-up animation finishes.
        TheGameInfomation.Instance.SavePlayerData();

        // All star images start hidden so IeShowStar can reveal them one at a time.
        for (int i = 0; i < LIST_STAR.Length; i++)
        {
            LIST_STAR[i].gameObject.SetActive(false);
        }

        //Set tránh tràn mảng của list danh sách Star
        if (ThePlayerManager.Instance.iCURRENT_MAP > 3)
        {
            // The clamp is written back to the shared player state, so the star save below and the
            // analytics call both read map 3 for any higher index. The title above was built
            // before the clamp.
            ThePlayerManager.Instance.iCURRENT_MAP = 3;
        }    

        //Lưu lại star
        ThePlayerManager.Instance.LIST_WORLD[ThePlayerManager.Instance.iCURRENT_MAP].LIST_STAR[ThePlayerManager.Instance.iCURRENT_LEVEL] = ThePlayerManager.Instance.iCURRENT_STAR;
        // Persists the star count just stored in LIST_WORLD for the current level.
        TheGameInfomation.Instance.SaveStar();

        // Resets the texts that the coroutine counts up from; the collected gem text shows a bare
        // number.
        txtBonusCoin.text = "BONUS 0";
        txtBonusGem.text = "BONUS 0";
        txtCollectedGem.text = "0";
        StartCoroutine(IeShowStar());

        TheAnalytics.Instance.Victory(ThePlayerManager.Instance.iCURRENT_MAP + 1, ThePlayerManager.Instance.iCURRENT_LEVEL + 1);
    }

    private IEnumerator IeShowStar()
    {
        // Realtime waits keep the sequence running even if Time.timeScale is zero when the level
        // ends.
        yield return new WaitForSecondsRealtime(1);

        if (ThePlayerManager.Instance.iCollectedCoinInLevel > 0)
        {
            //Set số coin thu thập được
            int _iTempCollectedCoin = 0;

            // Counts up by one every 0.03 s, so 40 coins take about 1.2 s. The 5000 cap bounds the
            // loop, and the zero check stops it if the level's coin count is reset in the
            // meantime.
            for (int i = 0; i < 5000; i++)
            {
                if (ThePlayerManager.Instance.iCollectedCoinInLevel == 0)
                {
                    break;
                }

                yield return new WaitForSecondsRealtime(0.03f);

                TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.TouchCoin, 1f);

                //Số Coin thu thập được
                _iTempCollectedCoin++;
                txtCollectedCoin.text = "COLLECTED: " + _iTempCollectedCoin.ToString();

                if (_iTempCollectedCoin >= ThePlayerManager.Instance.iCollectedCoinInLevel)
                {
                    break;
                }
            }

            yield return new WaitForSecondsRealtime(0.5f);
        }

        if (ThePlayerManager.Instance.iCollectedGemInLevel > 0)
        {
            //Set số gem thu thập được
            int _iTempCollectedGem = 0;

            for (int i = 0; i < 5000; i++)
            {
                yield return new WaitForSecondsRealtime(0.03f);

                TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.TouchCoin, 1f);

                //Số gem thu thập được
                _iTempCollectedGem++;
                txtCollectedGem.text = _iTempCollectedGem.ToString();

                if (_iTempCollectedGem >= ThePlayerManager.Instance.iCollectedGemInLevel)
                {
                    break;
                }
            }
            yield return new WaitForSecondsRealtime(0.5f);
        }

        // A bonus of 0 is not counted up, so the text keeps "BONUS 0".
        int _iTempCoin = 0;

        // The loop condition skips the count when the bonus is 0 or negative. A bonus of 15 shows
        // BONUS: 1 through BONUS: 15 over about 0.45 s.
        for (int i = 0; i < 5000 && _iTempCoin < iBonusCoin; i++)
        {
            yield return new WaitForSecondsRealtime(0.03f);

            TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.TouchCoin, 1f);

            //Số Coin bonus cộng thêm vào player
            _iTempCoin++;
            txtBonusCoin.text = "BONUS: " + _iTempCoin.ToString();

            if (_iTempCoin >= iBonusCoin)
            { 
                break;
            }
        }

        yield return new WaitForSecondsRealtime(0.5f);

        int _iTempGem = 0;

        for (int i = 0; i < 5000 && _iTempGem < iBonusGem; i++)
        {
            yield return new WaitForSecondsRealtime(0.03f);

            TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.TouchCoin, 1f);

            //Số Coin bonus cộng thêm vào player
            _iTempGem++;
            txtBonusGem.text = "BONUS: " + _iTempGem.ToString();

            if (_iTempGem >= iBonusGem)
            {
                break;
            }
        }

        int _totalStar = LIST_STAR.Length;
        yield return new WaitForSecondsRealtime(0.5f);

        // Every star slot takes 0.3 s whether or not it is earned. With 2 stars and 3 images,
        // stars appear at 0.3 s and 0.6 s, and the third wait passes with nothing shown. Only
        // indices 0 to 2 play a star sound.
        for (int i = 0; i < _totalStar; i++)
        {
            yield return new WaitForSecondsRealtime(0.3f);

            if (i < ThePlayerManager.Instance.iCURRENT_STAR)
            {
                LIST_STAR[i].gameObject.SetActive(true);

                if (i == 0)
                {
                    TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.Star1, 1f);
                }

                if (i == 1)
                {
                    TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.Star2, 1f);
                }

                if (i == 2)
                {
                    TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.Star3, 1f);
                }
            }
        }

        yield return new WaitForSecondsRealtime(0.2f);

        TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.Win, 1f);

        if (objEffCoinExplosion)
        {
            // Three bursts are spawned half a second apart: 5 units left of the camera, at it, and
            // 5 units right, all 4 units below and 10 units forward on z.
            Instantiate(objEffCoinExplosion, Maincode_Gameplay.Instance.GetTransformOfMainCamera().position + new Vector3(-5f, -4f, 10), Quaternion.identity);
            yield return new WaitForSecondsRealtime(0.5f);
            Instantiate(objEffCoinExplosion, Maincode_Gameplay.Instance.GetTransformOfMainCamera().position + new Vector3(0, -4f, 10), Quaternion.identity);
            yield return new WaitForSecondsRealtime(0.5f);
            Instantiate(objEffCoinExplosion, Maincode_Gameplay.Instance.GetTransformOfMainCamera().position + new Vector3(5f, -4f, 10), Quaternion.identity);
        }

        //Thử thách mỗi màn chơi vượt qua được hiển thị popup yêu cầu rating app, mỗi màn hj chỉ hiển thị 1 lần, hj người chơi chơi lại màn này hj k show nữa
        yield return new WaitForSecondsRealtime(0.1f);
        // bShowedRating is set once the rating popup has been shown, so it appears once a session.
        if(!bShowedRating)
        {
            // Levels are zero-based here, so the popup can appear after displayed levels 4, 9, 16
            // and 21. Because the flag is static, it survives scene reloads within the same run.
            if (ThePlayerManager.Instance.iCURRENT_LEVEL == 3 || ThePlayerManager.Instance.iCURRENT_LEVEL == 8 || ThePlayerManager.Instance.iCURRENT_LEVEL == 15 || ThePlayerManager.Instance.iCURRENT_LEVEL == 20)
            {
                ThePopupManager.Instance.ShowPopup(POPUP.Rating);

                bShowedRating = true;
            }
        }
    }
}
