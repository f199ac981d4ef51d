/*
 * Persistent sound player that plays one-shot clips through a single AudioSource, muted at start
 * from the saved sound setting. Each of the three config lists is indexed by the integer value of
 * its enum, so entry i must hold the clip for value i. A clip can also be played directly, as
 * enemies do for their death sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class TheSoundManager : MonoBehaviour {
    public static TheSoundManager Instance;
    [Header("UI SOUNDS")]
    public List<SOUND_CONFIG> LIST_SOUND_CONFIG;
    [Space(20), Header("CHARACTER SOUNDS")]
    public List<SOUND_CHARACTER_CONFIG> LIST_SOUND_CHARACTER_CONFIG;
    [Space(20), Header("SOUNDS IN GAME")]
    public List<SOUND_IN_GAME_CONFIG> LIST_SOUND_IN_GAME;

    public enum SOUND_TYLE {
        ClickButton,
        ClickBack,
        Win,
        GameOver,
        ShowPopup,
        PlayNow,
        LevelButton,
        ButtonNextMap,
        ButtonBackMap,
        Star1,
        Star2,
        Star3,
    }
    public enum SOUND_CHARACTER {
        Jump,
        TouchGround,
        Shot,
        BulletExplosion,
        HitEnemy,
        CharacterExplosion,
    }
    public enum SOUND_IN_GAME {
        BrickBrocken,
        TouchCoin,
        TouchStar,
        CheckPoint,
        Flag,
        TouchEatting_Bullet,
        TouchEatting_Coin,
        TouchEatting_Gem,
        TouchEatting_Heart,
        TouchEatting_Marget,
        TouchEatting_Shoes,
        TouchEatting_Shield,
        UsingSkill_Marget,
        UsingSkill_Shoes,
        UsingSkill_Shield,
        UsingSkill_Time,
    }
    [System.Serializable]
    public struct SOUND_CONFIG {
        public SOUND_TYLE   eSoundTyle;
        public AudioClip    eAudioClip;
    }
    [System.Serializable]
    public struct SOUND_CHARACTER_CONFIG {
        public SOUND_CHARACTER  eSoundTyle;
        public AudioClip        eAudioClip;
    }
    [System.Serializable]
    public struct SOUND_IN_GAME_CONFIG {
        public SOUND_IN_GAME    eSoundTyle;
        public AudioClip        eAudioClip;
    }
    [HideInInspector]
    public AudioSource _audioSource;
    #region Awake, OnDestroy
    /// <summary>
    /// A duplicate destroys its whole GameObject and stops here.
    /// </summary>
    private void Awake() {
        if (Instance == null) {
            Instance = this;
        }
        else {
            DestroyImmediate(this.gameObject);
            return;
        }

        // Passing the component keeps its whole GameObject across scene loads.
        DontDestroyOnLoad(this);

        // An AudioSource must sit on the same object; only the surviving instance fetches it.
        _audioSource = GetComponent<AudioSource>();
    }
    private void OnDestroy() {
        if (Instance == this) Instance = null;
    }
    #endregion
    private void Start() {
        // The saved status is used directly as the mute flag, so true silences every sound played
        // here.
        _audioSource.mute=TheGameInfomation.Instance.GetSoundStatus();
    }

    public void PlaySound(SOUND_TYLE _eSoundTyle, float _volume = 1f) {
        // For example, ShowPopup is value 4, so it plays LIST_SOUND_CONFIG[4]; PlayOneShot lets
        // overlapping sounds share one source.
        _audioSource.PlayOneShot(LIST_SOUND_CONFIG[(int)_eSoundTyle].eAudioClip, _volume);
    }
    public void PlaySoundCharacter(SOUND_CHARACTER _eSoundTyle, float _volume = 1f) {
        _audioSource.PlayOneShot(LIST_SOUND_CHARACTER_CONFIG[(int)_eSoundTyle].eAudioClip, _volume);
    }
    public void PlaySoundInGame(SOUND_IN_GAME _eSoundTyle, float _volume = 1f) {
        _audioSource.PlayOneShot(LIST_SOUND_IN_GAME[(int)_eSoundTyle].eAudioClip, _volume);
    }
    public void PlaySound(AudioClip _audioClip) {
        _audioSource.PlayOneShot(_audioClip);
    }
}
