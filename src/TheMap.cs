/*
 * Drives one map on the level-selection screen. Awake gathers the level buttons under
 * GROUP_LEVELS, numbers them from 1, and marks the map complete from the saved stars. Init decides
 * whether the map is unlocked and styles every level button as locked, current (animated) or
 * starred. It then toggles the locked screen and writes the star counter. Star data is read from
 * ThePlayerManager.Instance.LIST_WORLD, indexed by INDEX_OF_MAP.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TheMap : MonoBehaviour
{
    public int INDEX_OF_MAP;                            // nhan biet cai man nay thuoc thu tu nao trong singleton playermanager

    public bool bUN_LOCKED_MAP;                         // man nay da dc mo hay chua
    public bool bCompleteMap;                           // da hoan thanh tat ca cac level 0-> n

    public int iTotalLevelWasDesigned;                  // so level da thiet ke
    public bool MAP_COMING_SOON;

    [Space(20)]
    [SerializeField]
    private Transform GROUP_LEVELS;
    public List<Button> LIST_BUTTON_LEVELS;


    private void Awake()
    {
        // The level count comes from the children of GROUP_LEVELS, so each child needs a Button
        // and a Text below it.
        iTotalLevelWasDesigned = GROUP_LEVELS.childCount;

        if (iTotalLevelWasDesigned == 0)
        {
            return;
        }
        for (int i = 0; i < iTotalLevelWasDesigned; i++)
        {
            LIST_BUTTON_LEVELS.Add(GROUP_LEVELS.GetChild(i).GetComponent<Button>());
            LIST_BUTTON_LEVELS[i].GetComponentInChildren<Text>().text = (i + 1).ToString();
        }
        // Completion depends only on the last designed level; with 10 children this reads
        // LIST_STAR[9], so LIST_STAR needs at least that many entries.
        if (ThePlayerManager.Instance.LIST_WORLD[INDEX_OF_MAP].LIST_STAR[iTotalLevelWasDesigned - 1] > 0)
        {
            bCompleteMap = true;
        }
    }

    void CheckUnlockMap()
    {
        // Map 0 is always open; any other map opens only when the previous entry in LIST_MAPS has
        // bCompleteMap set by its own Awake.
        if (INDEX_OF_MAP == 0)
        {
            bUN_LOCKED_MAP = true;
        }
        else if (MainCode_TheLevelSelection.Instance.LIST_MAPS[INDEX_OF_MAP - 1].GetComponent<TheMap>().bCompleteMap == true)
        {
            bUN_LOCKED_MAP = true;
        }
        else
        {
            bUN_LOCKED_MAP = false;
        }
       
    }

    void AddSpriteForButtonLevel()
    {
        int iTotalLevel = GROUP_LEVELS.childCount;
        if (iTotalLevel == 0)
        {
            return;
        }
        TheLevel _levelObject;
        for (int i = 0; i < iTotalLevel; i++)
        {
            _levelObject = LIST_BUTTON_LEVELS[i].GetComponent<TheLevel>();
            // Restores full colour on each pass, because the locked-next-level branch dims it to
            // half.
            _levelObject.GetImage().color = Color.white * 1f;
            // On a locked map every button gets sprite 0 and is locked, and the star lookup is
            // skipped.
            if (bUN_LOCKED_MAP == false)
            {
                _levelObject.GetImage().sprite = MainCode_TheLevelSelection.Instance.LIST_SPRITER_LEVEL_BUTTON[0];
                _levelObject.bLockedLevel = true;
                continue;
            }
            // GetIndexOfLevel is treated as 1-based, so level 1 reads LIST_STAR[0].
            int iIndexOfLevel = LIST_BUTTON_LEVELS[i].GetComponent<TheLevel>().GetIndexOfLevel() - 1;
            int iStarOfLevel = ThePlayerManager.Instance.LIST_WORLD[INDEX_OF_MAP].LIST_STAR[iIndexOfLevel];

            // A level with no stars is the current one if it is first or the level before it has a
            // star; stars [3,1,0,0] make index 2 current and index 3 locked.
            if (iStarOfLevel==0)
            {
                if (iIndexOfLevel == 0)
                {
                    _levelObject.GetImage().sprite = MainCode_TheLevelSelection.Instance.CURRENT_SPRITER_LEVEL;
                    _levelObject.bLockedLevel = false;
                    _levelObject.GetText().color = Color.white * 0f;
                    // The Animator is added only when missing, so repeated Init calls reuse one
                    // component.
                    if (!LIST_BUTTON_LEVELS[i].GetComponent<Animator>())    LIST_BUTTON_LEVELS[i].gameObject.AddComponent<Animator>();
                    LIST_BUTTON_LEVELS[i].GetComponent<Animator>().runtimeAnimatorController = MainCode_TheLevelSelection.Instance._runtimeAnimatorButtonLever;

                }
                else if (ThePlayerManager.Instance.LIST_WORLD[INDEX_OF_MAP].LIST_STAR[iIndexOfLevel-1]>0)
                {
                    _levelObject.GetImage().sprite = MainCode_TheLevelSelection.Instance.CURRENT_SPRITER_LEVEL;
                    _levelObject.bLockedLevel = false;
                    _levelObject.GetText().color = Color.white * 0f;
                    if (!LIST_BUTTON_LEVELS[i].GetComponent<Animator>()) LIST_BUTTON_LEVELS[i].gameObject.AddComponent<Animator>();
                    LIST_BUTTON_LEVELS[i].GetComponent<Animator>().runtimeAnimatorController = MainCode_TheLevelSelection.Instance._runtimeAnimatorButtonLever;

                }
                else
                {
                    _levelObject.GetImage().sprite = MainCode_TheLevelSelection.Instance.LIST_SPRITER_LEVEL_BUTTON[0];
                    _levelObject.GetImage().color = Color.white * 0.5f;
                    _levelObject.bLockedLevel = true;
                    _levelObject.GetText().color = Color.white * 1f;
                }
               
            }
            else
            {
                _levelObject.bLockedLevel = false;
                // The sprite index equals the star count, so LIST_SPRITER_LEVEL_BUTTON needs a
                // sprite for each star count in use.
                _levelObject.GetImage().sprite = MainCode_TheLevelSelection.Instance.LIST_SPRITER_LEVEL_BUTTON[iStarOfLevel];
                
            }


        }
    }

    public int GetTotalStar()
    {
        // Sums every entry in the saved list, not only the designed levels.
        int iTotal = ThePlayerManager.Instance.LIST_WORLD[INDEX_OF_MAP].LIST_STAR.Count;
        int iTotalStar = 0;
        for (int i = 0; i < iTotal; i++)
        {
            iTotalStar += ThePlayerManager.Instance.LIST_WORLD[INDEX_OF_MAP].LIST_STAR[i];
        }
        return iTotalStar;
    }

    private void OnEnable()
    {
        // Runs the unlock check by name 0.1 seconds after enabling; Init also calls it directly.
        Invoke("CheckUnlockMap", 0.1f);
    }

    /// <summary>
    /// OpenThisMap
    /// </summary>
    public void Init()
    {
        CheckUnlockMap();
        AddSpriteForButtonLevel();


        if (bUN_LOCKED_MAP)
        {
            MainCode_TheLevelSelection.Instance.SCREEN_LOCKED.SetActive(false);
        }
        else
        {
            MainCode_TheLevelSelection.Instance.SCREEN_LOCKED.SetActive(true);
        }
        // The maximum is three stars per designed level, so 10 levels show "x/30".
        MainCode_TheLevelSelection.Instance.txtStarCounter.text = GetTotalStar() + "/" + (iTotalLevelWasDesigned * 3);
        // Coming-soon maps hide the locked screen whatever their unlock state, so this must follow
        // the toggle above.
        if (MAP_COMING_SOON)
        {
            MainCode_TheLevelSelection.Instance.SCREEN_LOCKED.SetActive(false);
        }

    }
}
