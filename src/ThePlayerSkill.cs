using System.Collections;
using UnityEngine;
using static TheEnumDefine;

/// <summary>
/// The HUD's skill buttons: each spends one item for a time from the config. The marget's part
/// pulls coins to the player, the shoes run faster, the shield protects.
/// </summary>
public class ThePlayerSkill : MonoBehaviour
{
    public static ThePlayerSkill Instance;

    [Range(1f, 3f)] public float fSpeedOfShoes = 1.5f;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public void SkillMarget()
    {
        UseSkill("current_marget", SKILL_OF_PLAYER.Marget, TheSoundManager.SOUND_IN_GAME.UsingSkill_Marget, "time_skill_marget");
    }

    public void SkillShoes()
    {
        UseSkill("current_shoes", SKILL_OF_PLAYER.FasterShoes, TheSoundManager.SOUND_IN_GAME.UsingSkill_Shoes, "time_skill_shoes");
    }

    public void SkillShield()
    {
        UseSkill("current_shield", SKILL_OF_PLAYER.Shield, TheSoundManager.SOUND_IN_GAME.UsingSkill_Shield, "time_skill_shield");
    }

    private void UseSkill(string _id, SKILL_OF_PLAYER _eSkill, TheSoundManager.SOUND_IN_GAME _sound, string _strTimeKey)
    {
        if (ThePlayerManager.Instance.GetValue(_id) <= 0)
        {
            return;
        }
        ThePlayerManager.Instance.AddValue(_id, -1);
        TheEventManager.EventCallUpdateSkillNumber();
        TheSoundManager.Instance.PlaySoundInGame(_sound);
        StartCoroutine(IeSkill(_eSkill, float.Parse(TheGameInfomation.Instance.GetValueGameConfig(_strTimeKey), System.Globalization.CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// The skill's part rides on the character until the time is up.
    /// </summary>
    private IEnumerator IeSkill(SKILL_OF_PLAYER _eSkill, float _fTime)
    {
        TheCharacter _theCharacter = Maincode_Gameplay.Instance._theCharacter;
        GameObject _objSkill = Instantiate(ThePoolingManager.Instance.GetSkillComponent(_eSkill), _theCharacter.transform.position, Quaternion.identity);
        _objSkill.transform.SetParent(_theCharacter.transform);
        if (_eSkill == SKILL_OF_PLAYER.FasterShoes)
        {
            _theCharacter.fSpeedMove *= fSpeedOfShoes;
        }
        if (_eSkill == SKILL_OF_PLAYER.Shield)
        {
            _theCharacter.eTheCharacterSpecialStatus = CHARACTER_SPECIAL_STATUS.BeProtected;
        }

        yield return new WaitForSeconds(_fTime);

        // The level may have been left meanwhile, taking the character and its part with it.
        if (!_theCharacter)
        {
            yield break;
        }
        Destroy(_objSkill);
        if (_eSkill == SKILL_OF_PLAYER.FasterShoes)
        {
            _theCharacter.fSpeedMove /= fSpeedOfShoes;
        }
        if (_eSkill == SKILL_OF_PLAYER.Shield)
        {
            _theCharacter.eTheCharacterSpecialStatus = CHARACTER_SPECIAL_STATUS.Normal;
        }
    }
}
