using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start does: the host's scenes and assets, the stand-in's frame loop,
/// button presses, keys and waits. Each test keeps its own PlayerPrefs file.
/// </summary>
public abstract class TheTestHost : IDisposable
{
    protected readonly string strPrefsFile = Path.Combine(Path.GetTempPath(), "dino-prefs-" + Guid.NewGuid() + ".txt");

    protected TheTestHost()
    {
        TheGameHost.Start(strPrefsFile);
    }

    public void Dispose()
    {
        TheEngine.Reset();
        File.Delete(strPrefsFile);
    }

    /// <summary>Starts the game again on the same saves, as a second run of the program would.</summary>
    protected void Restart()
    {
        TheGameHost.Start(strPrefsFile);
    }

    protected static void Wait(float seconds)
    {
        TheEngine.Wait(seconds);
    }

    protected static void Click(string name)
    {
        Button _button = Program.Find<Button>(name);
        Assert.True(_button, "no button " + name + " on the screen");
        _button.onClick.Invoke();
        TheEngine.Step();
    }

    protected static void Hold(string name, bool press)
    {
        TheHoldButton _hold = Program.Find<TheHoldButton>(name);
        (press ? _hold.onPress : _hold.onRelease).Invoke();
        TheEngine.Step();
    }

    protected static void Key(KeyCode key)
    {
        TheEngine.KeyDown(key);
        TheEngine.Step();
        TheEngine.KeyUp(key);
        TheEngine.Step();
    }

    protected static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static bool PopupShown(string name)
    {
        Transform _canvas = ThePopupManager.Instance.transform;
        for (int i = 0; i < _canvas.childCount; i++)
        {
            if (_canvas.GetChild(i).name == name) return _canvas.GetChild(i).gameObject.activeSelf;
        }
        throw new ArgumentException("no popup " + name);
    }

    protected static void ToMenu()
    {
        Wait(6f);
        Assert.Equal("Menu", TheEngine.strSceneName);
    }

    /// <summary>Menu, Play, the story skipped, the new-world popup closed.</summary>
    protected static void ToLevelSelection()
    {
        ToMenu();
        Click("Play");
        Wait(3f);
        if (TheEngine.strSceneName == "Story")
        {
            Click("Skip");
            Wait(3f);
        }
        Assert.Equal("LevelSelection", TheEngine.strSceneName);
        if (PopupShown("NewWorld")) Click("CloseNewWorld");
    }

    protected static TheCharacter ToLevel(int iLevel)
    {
        ToLevelSelection();
        Click("Level" + iLevel);
        Wait(3f);
        Assert.Equal("Gameplay", TheEngine.strSceneName);
        Click("CloseInfoLevel");
        Wait(1f);
        return Maincode_Gameplay.Instance._theCharacter;
    }

    /// <summary>Walks with the D or A key held until the character's x passes the target.</summary>
    protected static void WalkTo(TheCharacter character, float x)
    {
        KeyCode _key = x > character.transform.position.x ? KeyCode.D : KeyCode.A;
        TheEngine.KeyDown(_key);
        for (int i = 0; i < 2000 && (_key == KeyCode.D ? character.transform.position.x < x : character.transform.position.x > x); i++) TheEngine.Step();
        TheEngine.KeyUp(_key);
        TheEngine.Step();
    }

    /// <summary>What the game prints (logs, links, ads, analytics) while the action runs.</summary>
    protected static string Printed(Action action)
    {
        TextWriter _old = Console.Out;
        StringWriter _writer = new StringWriter();
        Console.SetOut(_writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(_old);
        }
        return _writer.ToString();
    }

    /// <summary>The last sound the sound manager played.</summary>
    protected static string LastSound()
    {
        return TheSoundManager.Instance._audioSource.lastOneShot.name;
    }

    protected static int Item(string id)
    {
        return ThePlayerManager.Instance.GetValue(id);
    }
}
