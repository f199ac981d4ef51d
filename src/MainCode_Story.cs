/*
 * Plays a story as a series of images: every fTimeDelay seconds Update moves a shared index
 * forward until the last image, and the left and right buttons step the same index and restart the
 * timer. ShowImage turns on the image at the index and hides every later one, while index -1 hides
 * them all. Skip opens level selection, and the story text appears after one real-time second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainCode_Story : MonoBehaviour
{
	public List<Image> LIST_STORY_IMAGE;
	public float fTimeDelay;

	private float _timeDelay;

	/// <summary>
	/// Index of the newest visible image, from -1 (none shown) up to Count - 1.
	/// </summary>
	private int iIndex = -1;

	public Button buSkip;
	public Button buLeft;
	public Button buRight;

	public GameObject txtTheStory;

	// Use this for initialization
	void Start()
	{
		// TURN OFF POPUP LOADING
		ThePopupManager.Instance.ShowOffLoading();

		StartCoroutine(ShowTextTheStory());

		_timeDelay = 0;

		// BUTTON LEFT
		buLeft.onClick.AddListener ( ()=> 
		{
			ButtonLeft();
		});

		// BUTTON RIGHT
		buRight.onClick.AddListener ( ()=> 
		{
			ButtonRight();
		});

		// BUTTON SKIP
		buSkip.onClick.AddListener ( ()=> 
		{
			// GO TO SCENE LEVEL SELECTION
			TheSceneManager.Instance.OpenScene(TheSceneManager.SCENE.LevelSelection);
		});
	}

	IEnumerator ShowTextTheStory()
	{
		txtTheStory.SetActive(false);
		yield return new WaitForSecondsRealtime(1);
		txtTheStory.SetActive(true);
	}

	// Update is called once per frame
	void Update()
	{
		_timeDelay += Time.deltaTime;
		if (_timeDelay > fTimeDelay)
		{
			// At the last image the index stops rising, but the timer still resets every period.
			if(iIndex < LIST_STORY_IMAGE.Count - 1)
			{
				iIndex ++;
				ShowImage(iIndex);
			}
			_timeDelay = 0;
		}
	}

	private void ButtonLeft()
	{
		_timeDelay = 0;
		// At -1 the index stays -1, and ShowImage hides all images again.
		if (iIndex > -1)
		{
			iIndex --;
		}

		ShowImage(iIndex);
	}

	private void ButtonRight()
	{
		_timeDelay = 0;
		iIndex ++;

		// RETURN DEFAULT
		if(iIndex == LIST_STORY_IMAGE.Count)
		{
			iIndex = -1;
		}

		ShowImage(iIndex);
	}

	// SHOW IMAGE
	private void ShowImage(int _index)
	{
		// SOUND MP3
		TheSoundManager.Instance.PlaySound(TheSoundManager.SOUND_TYLE.ClickBack, 1.0f);

		if (_index < 0)
		{
			for (int i = 0; i < LIST_STORY_IMAGE.Count; i ++) 
			{
				LIST_STORY_IMAGE[i].gameObject.SetActive(false);
			}
		}
		else
		{
			// Earlier images are never hidden here, so lower indices stay visible and the images
			// build up.
			LIST_STORY_IMAGE[_index].gameObject.SetActive(true);

			// OFF LATER IMAGES
			for (int i = 0; i < LIST_STORY_IMAGE.Count; i ++) 
			{
				if (i > _index)
				{
					LIST_STORY_IMAGE[i].gameObject.SetActive(false);
				}
			}
		}
	}
}
