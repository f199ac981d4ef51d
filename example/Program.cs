// The start: plays the host's part. It opens the splash, then reads typed commands, one a line,
// until the input ends or the game quits, stepping the stand-in's frame loop; after each command
// it prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class TheScreen
{
    /// <summary>The scene, the open popups, the buttons, the texts, the HUD and the character.</summary>
    public static string Describe()
    {
        StringBuilder _screen = new StringBuilder();
        _screen.Append("== ").Append(TheEngine.strSceneName);
        if (Time.timeScale == 0f) _screen.Append(" (time stopped)");
        _screen.AppendLine();

        List<string> LIST_POPUP = new List<string>();
        if (ThePopupManager.Instance)
        {
            Transform _canvas = ThePopupManager.Instance.transform;
            for (int i = 0; i < _canvas.childCount; i++)
            {
                if (_canvas.GetChild(i).gameObject.activeSelf) LIST_POPUP.Add(_canvas.GetChild(i).name);
                if (_canvas.GetChild(i).gameObject.activeSelf && _canvas.GetChild(i).name == "Loading") LIST_POPUP[LIST_POPUP.Count - 1] += " (bar " + (int)(ThePopupManager.Instance.imaLoadingBar.fillAmount * 100) + "%)";
            }
        }
        _screen.AppendLine("popups: " + (LIST_POPUP.Count == 0 ? "none" : string.Join(", ", LIST_POPUP)));

        List<string> LIST_BUTTON = new List<string>();
        List<string> LIST_LEVEL = new List<string>();
        foreach (GameObject _obj in TheEngine.SceneObjects())
        {
            if (!_obj.activeInHierarchy) continue;
            if (_obj.GetComponent<TheLevel>())
            {
                TheLevel _level = _obj.GetComponent<TheLevel>();
                LIST_LEVEL.Add(_level.GetText().text + "[" + _level.GetImage().sprite.name + "]");
            }
            else if (_obj.GetComponent<Button>() || _obj.GetComponent<TheHoldButton>())
            {
                LIST_BUTTON.Add(_obj.name + (_obj.GetComponent<TheHoldButton>() ? "(hold)" : string.Empty));
            }
        }
        _screen.AppendLine("buttons: " + string.Join(" ", LIST_BUTTON));
        if (LIST_LEVEL.Count > 0) _screen.AppendLine("levels: " + string.Join(" ", LIST_LEVEL));

        foreach (GameObject _obj in TheEngine.SceneObjects())
        {
            if (!_obj.activeInHierarchy) continue;
            if (_obj.GetComponent<TheTrackOfShop>())
            {
                List<string> LIST_CELL = new List<string>();
                foreach (GameObject _cell in TheEngine.SceneObjects())
                {
                    if (_cell.GetComponent<Text>() && _cell.activeInHierarchy && _cell.transform.root == _obj.transform.root && InRow(_cell.transform) == _obj.transform) LIST_CELL.Add(_cell.GetComponent<Text>().text.Replace("\n", " "));
                }
                _screen.AppendLine("  " + _obj.name + ": " + string.Join(" | ", LIST_CELL));
                continue;
            }
            Text _text = _obj.GetComponent<Text>();
            if (!_text || InRow(_obj.transform) || _obj.transform.parent && _obj.transform.parent.GetComponent<TheLevel>()) continue;
            _screen.AppendLine("  " + _obj.name + ": " + _text.text.Replace("\n", " / "));
        }

        if (Maincode_Gameplay.Instance)
        {
            Transform _stars = GameObject.Find("Stars").transform;
            Transform _hearts = Maincode_Gameplay.Instance.GROUP_HEART;
            int iStar = 0, iHeart = 0, iHeartShown = 0;
            for (int i = 0; i < _stars.childCount; i++)
            {
                if (_stars.GetChild(i).GetComponent<Image>().color == Color.white) iStar++;
            }
            for (int i = 0; i < _hearts.childCount; i++)
            {
                Color _color = _hearts.GetChild(i).GetComponent<Image>().color;
                if (_color == Color.white) iHeart++;
                if (_color.a > 0f) iHeartShown++;
            }
            _screen.AppendLine("HUD: stars " + iStar + "/" + _stars.childCount + ", hearts " + iHeart + "/" + iHeartShown + ", status " + TheGameStatusManager.Instance.eGameStatus);
            // What the camera sees of the level: its items and enemies, by name and position.
            List<string> LIST_SEEN = new List<string>();
            Vector3 _camera = Maincode_Gameplay.Instance.GetTransformOfMainCamera().position;
            foreach (GameObject _obj in TheEngine.SceneObjects())
            {
                TheItemProperties _item = _obj.GetComponent<TheItemProperties>();
                if (!_obj.activeInHierarchy || !_item || Mathf.Abs(_obj.transform.position.x - _camera.x) > 12f || Mathf.Abs(_obj.transform.position.y - _camera.y) > 8f) continue;
                if (_item.eItemTyle == TheEnumDefine.ITEMS_IN_GAME.Ground || _item.eItemTyle == TheEnumDefine.ITEMS_IN_GAME.CharacterPlayer || _item.eItemTyle == TheEnumDefine.ITEMS_IN_GAME.LimitSpaceForEnemies && !_obj.GetComponent<TheBullet>()) continue;
                string _name = _item.eItemTyle == TheEnumDefine.ITEMS_IN_GAME.LostBlood ? "Thorn" : _obj.name.Replace("(Clone)", string.Empty);
                TheEnemyClass _enemy = _obj.GetComponent<TheEnemyClass>();
                LIST_SEEN.Add(_name + (_enemy && _enemy.eState == STATE.Dead ? "(dead)" : string.Empty) + (Vector2)_obj.transform.position);
            }
            _screen.AppendLine("in view: " + string.Join(" ", LIST_SEEN));
            TheCharacter _character = Maincode_Gameplay.Instance._theCharacter;
            if (_character)
            {
                _screen.AppendLine("character: " + (Vector2)_character.transform.position + (_character.eTheCharacterSpecialStatus == TheEnumDefine.CHARACTER_SPECIAL_STATUS.BeProtected ? " protected" : string.Empty)
                    + (_character.transform.parent && _character.transform.parent.GetComponent<TheItemProperties>() ? " riding " + _character.transform.parent.name : string.Empty)
                    + " speed " + _character.fSpeedMove.ToString("F1", CultureInfo.InvariantCulture)
                    + (_character.transform.GetComponentInChildren<TheComponentMarget>() ? " magnet" : string.Empty));
            }
        }
        int iCompleteStar = 0;
        foreach (string _name in new[] { "CompleteStar1", "CompleteStar2", "CompleteStar3" })
        {
            if (GameObject.Find(_name)) iCompleteStar++;
        }
        if (GameObject.Find("CompleteTitle")) _screen.AppendLine("level complete: stars " + iCompleteStar + "/3");
        return _screen.ToString();
    }

    /// <summary>The shop row a cell belongs to, or null.</summary>
    private static Transform InRow(Transform _cell)
    {
        for (Transform _tran = _cell.parent; _tran != null; _tran = _tran.parent)
        {
            if (_tran.GetComponent<TheTrackOfShop>()) return _tran;
        }
        return null;
    }
}

public static class Program
{
    private const string HELP = "commands: click NAME | press NAME | release NAME | key K | keydown K | keyup K (K: A, D, W, Space) | wait SECONDS | screen | help | quit";

    public static int Main(string[] args)
    {
        TheGameHost.Start(Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
        Console.WriteLine(HELP);
        TheEngine.Step();
        Console.Write(TheScreen.Describe());

        string _line;
        while (!TheEngine.bQuit && (_line = Console.ReadLine()) != null)
        {
            _line = _line.Trim();
            if (_line.Length == 0 || _line.StartsWith("#")) continue;
            Console.WriteLine("> " + _line);
            string[] _word = _line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string _argument = _word.Length > 1 ? _word[1].Trim() : string.Empty;
            switch (_word[0].ToLowerInvariant())
            {
                case "click":
                    Button _button = Find<Button>(_argument);
                    if (_button) _button.onClick.Invoke();
                    else Console.WriteLine("no button '" + _argument + "' on the screen");
                    TheEngine.Step();
                    break;
                case "press":
                case "release":
                    TheHoldButton _hold = Find<TheHoldButton>(_argument);
                    if (_hold) (_word[0].ToLowerInvariant() == "press" ? _hold.onPress : _hold.onRelease).Invoke();
                    else Console.WriteLine("no hold button '" + _argument + "' on the screen");
                    TheEngine.Step();
                    break;
                case "key":
                case "keydown":
                case "keyup":
                    KeyCode _key;
                    if (!Enum.TryParse(_argument, true, out _key))
                    {
                        Console.WriteLine("unknown key '" + _argument + "'");
                        continue;
                    }
                    if (_word[0].ToLowerInvariant() != "keyup") TheEngine.KeyDown(_key);
                    TheEngine.Step();
                    if (_word[0].ToLowerInvariant() != "keydown") TheEngine.KeyUp(_key);
                    TheEngine.Step();
                    break;
                case "wait":
                    float _seconds;
                    if (!float.TryParse(_argument, NumberStyles.Float, CultureInfo.InvariantCulture, out _seconds))
                    {
                        Console.WriteLine("wait takes seconds, as in: wait 1.5");
                        continue;
                    }
                    TheEngine.Wait(_seconds);
                    break;
                case "screen":
                    break;
                case "quit":
                    return 0;
                default:
                    Console.WriteLine(HELP);
                    continue;
            }
            Console.Write(TheScreen.Describe());
        }
        return 0;
    }

    /// <summary>The active component of that kind on an object of that name, if the screen shows one.</summary>
    public static T Find<T>(string name) where T : Component
    {
        foreach (GameObject _obj in TheEngine.SceneObjects())
        {
            if (_obj.name == name && _obj.activeInHierarchy && _obj.GetComponent<T>()) return _obj.GetComponent<T>();
        }
        return null;
    }
}
