/*
 * Runs one level of play: the HUD, the camera and the loading of the level. Awake sets the static
 * Instance, resets the player, loads the level prefab (and an optional extra prefab) from
 * Resources by map and level number, and collects the heart images. Start refreshes every HUD
 * counter, places the camera and wires the skill buttons, then after one real-time second sets the
 * game to playing. OnEnable and OnDisable add and remove TheEventManager handlers that refresh the
 * HUD. OnDisable also saves player data and destroys the character. Update keeps the camera
 * following tranCharacter inside the level bounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Maincode_Gameplay : MonoBehaviour
{
	public Transform tranCharacter;
	[SerializeField] private Transform mainCamera;
	private Camera camMainCamera;
	/// <summary>
	/// Divided by 100 in KeepCameraPos, so the per-frame lerp factor runs from 0 to 0.1.
	/// </summary>
	[SerializeField, Range(0.0f, 10.0f)] private float fSpeedLerpOfCamera;

	/// <summary>
	/// Set in Awake only if empty and cleared in OnDisable, so each loaded level gets a fresh
	/// pointer.
	/// </summary>
	public static Maincode_Gameplay Instance; 				                                    // GLOBAL POINT 
	public TheCharacter _theCharacter;

	// --------------------- POST ABOUT SCREEN -----------------
	[Space(30.0f)] [SerializeField] private Button buPause; 		                                // OPEN POPUP PAUSE
	[SerializeField] private Button buAddCoin; 		                                // OPEN SHOP
	[SerializeField] private Button buAddGem; 		                                // OPEN SHOP
	public Button buShot;

	[Space(20.0f)]
	[Header("-------- BUTTON SKILL--------")]
	// BUTTON SKILL
	public Button buSkillMarget;
	public Button buSkillShoes;                                                                 // SPEED
	public Button buSkillShield;                                                                // SHIELD

	// TEXT INFOMATION
	[Space(30.0f)]
	[SerializeField] private	Text txtCountCoin;
	[SerializeField] private	Text txtCountGem;	
	[SerializeField] private	Text txtCountBullet;

	[Space(30.0f)]
	// IMAGE STAR
	[Space(20.0f)]
	[SerializeField] private Image[] ArrayImageStar;

	[Space(20.0f)]
	//HEART
	public Transform GROUP_HEART;
	public Image imgBackground;                                                             // CHANGE THIS COLOR FOR BACKGROUND

	private Vector3 vCamPos;

	private Vector2 vCharacterPos;

	/// <summary>
	/// Static, so it keeps its value when the scene reloads. The editor restart writes it.
	/// </summary>
	public static Vector2 _PrePosOfPlayer = new Vector2(7f,5f);
	public bool _editorMode;
	//-----------------------------------------------------------------------------------------------
	// PRIVATE

	private List<Image> LIST_IMAGE_HEART 				= new List<Image>();

	/// <summary>
	/// Start puts the camera here, so the first frames glide from this point toward the character.
	/// </summary>
	private Vector3 vCurrentCamPos 						= new Vector3(15,25,-10);


	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}

		buPause.onClick.AddListener(() => 
		{
			TheButtonManager.Instance.ButtonPause();
		});

		buAddCoin.onClick.AddListener(() => 
		{
			TheButtonManager.Instance.ButtonShopCoinEnGem();
		});

		buAddGem.onClick.AddListener(() => 
		{
			TheButtonManager.Instance.ButtonShopCoinEnGem();
		});

		// Every level starts from the reset, so stars and collected counts start at 0.
		ThePlayerManager.Instance.PlayerReset();

		//CHECK IF THIS LEVEL NEED TO SHOW PREFAB AT FIRST TIME
		int iWIndex 		= ThePlayerManager.Instance.iCURRENT_MAP;
		int iLevel 			= ThePlayerManager.Instance.iCURRENT_LEVEL;

		// CHECK FIRST
		string sNameLevel 	= "level_" + (iLevel + 1);

		// Map and level indices are 0-based and the paths are 1-based: map 0, level 2 gives
		// "World/World_1/level_3". This prefab must exist, because it is not null-checked like the
		// extra one below.
		GameObject pfLevelPrefab = (GameObject)Resources.Load ("World/World_" + (iWIndex + 1) + "/" + sNameLevel);

		//LOAD FILE 
		pfLevelPrefab = Instantiate(pfLevelPrefab);

		string sNameExtralFile 	= "Extral_level_" + (iLevel + 1);

		// Optional prefab. When Resources.Load finds nothing, the Unity null check skips it; when
		// found, it is aligned to the level prefab's position.
		GameObject extralFile = (GameObject)Resources.Load ("World/World_" + (iWIndex + 1) + "/" + sNameExtralFile);

		//LOAD FILE 
		if (extralFile)
		{
			extralFile =  Instantiate(extralFile);
			extralFile.transform.position = pfLevelPrefab.transform.position;
		}

		// INIT LIST HEART 
		for (int i = 0; i < GROUP_HEART.childCount; i++)
		{
			// Child order sets heart order, so the first child lights first. Every child needs an
			// Image.
			LIST_IMAGE_HEART.Add(GROUP_HEART.GetChild(i).GetComponent<Image>());
		}
	}

	// Use this for initialization
	private void Start()
	{
		TheAdsManager.Instance.ShowInterstitial();

		// SET CAM TO SEE CANVAS
		ThePopupManager.Instance.SetCameraToSeeCanvas();

		// SHOW INFOMATION AT FIRST TIME
		Invoke("ShowPopupInfo", 0.3f);

		TheMusicManager.Instance.PlaySoundTrack(1.0f);

		// TURN OFF POPUP LOADING
		ThePopupManager.Instance.ShowOffLoading();

		//IN & OUT 
		StartCoroutine(IeSetGamePlaying());

		// HEART & BULLET & SIKIL - STRING
		UpdateTextCoin();
		UpdateTextGem();
		UpdateTextBullet();
		UpdateTextSkill();
		UpdateHeart();

		// CAMERA
		camMainCamera = Camera.main;
		mainCamera.position = vCurrentCamPos;

		buSkillMarget.onClick.AddListener(()=> 
		{
			ThePlayerSkill.Instance.SkillMarget ();
		});

		buSkillShield.onClick.AddListener(()=> 
		{
			ThePlayerSkill.Instance.SkillShield ();
		});

		buSkillShoes.onClick.AddListener(()=> 
		{
			ThePlayerSkill.Instance.SkillShoes ();
		});
	}

	/// <summary>
	/// WaitForSecondsRealtime ignores Time.timeScale, so the delay runs even if time is scaled to
	/// zero.
	/// </summary>
	IEnumerator IeSetGamePlaying() 
	{
		// DELAY 1 SECOND
		yield return new WaitForSecondsRealtime(1);

		// SET GAME STATUS TO PLAYING
		TheGameStatusManager.Instance.SetGamePlaying();
	}

	//--------------------------------------------------------------------------
	/// <summary>
	/// CONTROL BUTTON
	/// </summary>
	private void ShowPopupInfo()
	{
		ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.InfoLevel);
	}


	public void ButtonMoveLeft_Down()
	{
		_theCharacter.KeyMoveLeft_Down();
	}

	public void ButtonMoveLeft_Up()
	{
		_theCharacter.KeyMoveLeft_Up();
	}


	public void ButtonMoveRight_Down()
	{
		_theCharacter.KeyMoveRight_Down();
	}

	public void ButtonMoveRight_Up()
	{
		_theCharacter.KeyMoveRight_Up();
	}

	public void ButtonMoveJump()
	{
		_theCharacter.KeyJump();
	}

	public void ButtonShot()
	{
		_theCharacter.KeyShot();
	}
	//--------------------------------------------------------------------------

	private void OnEnable()
	{
		// ----------------------- EVENT OF INFOMATION ------------------------
		TheEventManager.OnUpdateCoinText += UpdateTextCoin;
		// OnHitEnemy and OnUpdateHeart both refresh the hearts, and OnShot and OnUpdateBulletText
		// both refresh bullets. Each += is matched in OnDisable so a re-enable adds no second
		// handler.
		TheEventManager.OnUpdateGemText += UpdateTextGem;
		TheEventManager.OnHitStar += UpdateStar;
		TheEventManager.OnHitEnemy += UpdateHeart;
		TheEventManager.OnUpdateHeart += UpdateHeart;
		TheEventManager.OnShot += UpdateTextBullet;
		TheEventManager.OnUpdateBulletText += UpdateTextBullet;
		TheEventManager.OnUpdateSkillNumber += UpdateTextSkill;
		// ----------------------- EVENT OF INFOMATION ------------------------
	}

	private void OnDisable()
	{
		// ----------------------- EVENT OF INFOMATION ------------------------
		TheEventManager.OnUpdateCoinText -= UpdateTextCoin;
		TheEventManager.OnUpdateGemText -= UpdateTextGem;
		TheEventManager.OnHitStar -= UpdateStar;
		TheEventManager.OnHitEnemy -= UpdateHeart;
		TheEventManager.OnUpdateHeart -= UpdateHeart;
		TheEventManager.OnShot -= UpdateTextBullet;
		TheEventManager.OnUpdateBulletText -= UpdateTextBullet;
		TheEventManager.OnUpdateSkillNumber -= UpdateTextSkill;
		// ----------------------- EVENT OF INFOMATION ------------------------

		// SAVE DATA TO DEVICE
		TheGameInfomation.Instance.SavePlayerData();

		// The character is destroyed along with this controller.
		if (_theCharacter)
		{
			Destroy(_theCharacter.gameObject);
		}
		Instance = null;
	}

	private void Update()
	{
		// KEEP CAM POSITION
		KeepCameraPos();

		// RESTART MAP
		if (Application.isEditor && Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			ResetMapForEditorMode();
		}
	}

	private void KeepCameraPos()
	{
		if (!tranCharacter) return;

		vCharacterPos = tranCharacter.position;

		// The camera leads the character by 2 units horizontally.
		vCamPos.x = vCharacterPos.x + 2f;

		// SET POSITION OF CAMERA
		if (vCharacterPos.y > 6)
		{
			vCamPos.y = vCharacterPos.y + 1f;
		}
		else vCamPos.y = 6;

		// Clamps x to [11, level width - 11]. With width 100, a character at x 5 gives 7, raised
		// to 11; at x 95 it gives 97, lowered to 89.
		if (vCamPos.x < 11)
		{
			vCamPos.x = 11;
		}
		else if (vCamPos.x > TheLevelPrefab.Instance.vSizeIfLevel.x - 11)
		{
			vCamPos.x = TheLevelPrefab.Instance.vSizeIfLevel.x - 11;
		}
		// Each frame closes fSpeedLerpOfCamera percent of the remaining gap; for example, 5 moves
		// it 5%. So the speed of the follow depends on frame rate.
		vCamPos.z = -10;
		// SMOOTH CAM
		vCurrentCamPos 	=  Vector3.Lerp(vCurrentCamPos, vCamPos, fSpeedLerpOfCamera / 100);

		// KEEP CAMERA HAS CHARACTER
		mainCamera.position = vCurrentCamPos;
	}

	public Transform GetTransformOfMainCamera()
	{
		return mainCamera;
	}


	// ------------------------ ALL ABOUT TEXT INFOMATION ----------------------
	//COIN
	public void UpdateTextCoin()
	{
		txtCountCoin.text = ThePlayerManager.Instance.GetValue("current_coin").ToString();
	}

	// GEM
	public void UpdateTextGem()
	{
		txtCountGem.text = ThePlayerManager.Instance.GetValue("current_gem").ToString();
	}

	// BULLET
	public void UpdateTextBullet()
	{
		txtCountBullet.text = ThePlayerManager.Instance.GetValue("current_bullet").ToString();
		// The shot button is hidden at zero bullets and shown again when any come back.
		if (ThePlayerManager.Instance.GetValue("current_bullet") == 0)
		{
			buShot.gameObject.SetActive(false);
		}
		else 
		{
			buShot.gameObject.SetActive(true);
		}
	}	


	// STAR
	public void UpdateStar()
	{
		for (int i = 0; i < ArrayImageStar.Length; i++)
		{
			// Only lights stars below iCURRENT_STAR and never dims any, so a lit star stays lit.
			if (i < ThePlayerManager.Instance.iCURRENT_STAR)
			{
				ArrayImageStar[i].color = Color.white;
			}
		}
	}

	// HEART
	public void UpdateHeart()
	{
		// UPDATE COLOR OF HEART
		for (int i = 0; i < LIST_IMAGE_HEART.Count; i ++) 
		{
			// With iDefaultHeart 2 and 5 images: at 1 heart, image 0 is white, image 1 is dimmed
			// (black, alpha 0.3) and images 2 to 4 are invisible (alpha 0); at 4 hearts, images 0
			// to 3 are white and image 4 is dimmed.
			if (i < ThePlayerManager.Instance.iCURRENT_HEART)
			{
				LIST_IMAGE_HEART[i].color = Color.white;
			}
			else if (ThePlayerManager.Instance.iCURRENT_HEART <= ThePlayerManager.Instance.iDefaultHeart) // default living is 2 we will show only 2 heart - we dont want to keep 5star to show
			{
				if (i > ThePlayerManager.Instance.iDefaultHeart - 1)
				{
					LIST_IMAGE_HEART[i].color = Color.black * 0f;
				}
				else 
				{
					LIST_IMAGE_HEART[i].color = Color.black * 0.3f;
				}
			}
			else 
			{
				LIST_IMAGE_HEART[i].color = Color.black * 0.3f;
			}
		}
	}


	// SKILL 
	public void UpdateTextSkill()
	{
		// UPDATE STRING TEXT OF SKILL

		buSkillShoes.transform.GetChild(1).GetComponent<Text>().text = ThePlayerManager.Instance.GetValue("current_shoes").ToString();	
		// Each skill button's second child must carry the Text that shows its count.
		buSkillMarget.transform.GetChild(1).GetComponent<Text>().text = ThePlayerManager.Instance.GetValue("current_marget").ToString();
		buSkillShield.transform.GetChild(1).GetComponent<Text>().text = ThePlayerManager.Instance.GetValue("current_shield").ToString();
	}
	// ------------------------ ALL ABOUT TEXT INFOMATION ----------------------
	private void ResetMapForEditorMode()
	{
		// SAVE PRE POSITION OF PLAYER
		_PrePosOfPlayer = _theCharacter.transform.position + new Vector3(0, 0.2f, 0);
		// Reloads the Gameplay scene by name. The lifted position stored above survives in the
		// static field.
		Application.LoadLevel ("Gameplay");
	}
}
