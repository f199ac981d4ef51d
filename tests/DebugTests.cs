using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class DebugTests : TheTestHost
{
    private readonly ITestOutputHelper output;
    public DebugTests(ITestOutputHelper o) { output = o; }

    void P(string s, TheCharacter c) { output.WriteLine(s + " pos=" + c.transform.position + " hearts=" + ThePlayerManager.Instance.iCURRENT_HEART + " star=" + ThePlayerManager.Instance.iCURRENT_STAR + " st=" + TheGameStatusManager.Instance.eGameStatus + " parent=" + (c.transform.parent ? c.transform.parent.name : "-")); }

    [Fact]
    public void Probe3()
    {
        ToMenu(); Wait(2f); Click("Setting"); Click("Credit");
        for (int i = 0; i < 150; i++) { TheEngine.Step(); if (i % 5 == 0) output.WriteLine(i + " " + TheEngine.strSceneName + " loading=" + Shown("Loading") + " setting=" + Shown("Setting")); }
    }

    [Fact]
    public void Probe()
    {
        TheCharacter c = ToLevel(1);
        WalkTo(c, 21f);
        TheEngine.KeyDown(KeyCode.D);
        Key(KeyCode.W);
        for (int i = 0; i < 200 && c.transform.position.x < 26.5f; i++) TheEngine.Step();
        TheEngine.KeyUp(KeyCode.D);
        Wait(1f);
        P("after hole", c);
        WalkTo(c, 27f);
        Wait(0.6f);
        float top = 0;
        for (int i = 0; i < 120; i++) { TheEngine.Step(); top = Mathf.Max(top, c.transform.position.y); }
        P("jumper top=" + top, c);
        WalkTo(c, 28.3f);
        TheEngine.KeyDown(KeyCode.D);
        Key(KeyCode.W);
        for (int i = 0; i < 240; i++) { TheEngine.Step(); if (i >= 30 && i <= 42) { P("pen " + i + " vy=" + c.GetRigi().velocity.y, c); foreach (GameObject g in TheEngine.SceneObjects()) if (g.GetComponent<TheEnemy>()) output.WriteLine("   enemy " + g.transform.position + " " + g.GetComponent<TheEnemy>().eState + " cull=" + g.GetComponent<TheEnemy>().bOcclusionCulling); } if (c.transform.position.x > 36.5f) TheEngine.KeyUp(KeyCode.D); }
        foreach (string e in TheEngine.LIST_EXCEPTION) output.WriteLine(e);
    }
}
public class DebugTests2 : TheTestHost
{
    private readonly ITestOutputHelper output;
    public DebugTests2(ITestOutputHelper o) { output = o; }
    void P(string s, TheCharacter c) { output.WriteLine(s + " pos=" + c.transform.position + " hearts=" + ThePlayerManager.Instance.iCURRENT_HEART + " star=" + ThePlayerManager.Instance.iCURRENT_STAR + " st=" + TheGameStatusManager.Instance.eGameStatus + " parent=" + (c.transform.parent ? c.transform.parent.name : "-") + " bullets=" + Item("current_bullet")); }

    [Fact]
    public void Probe2()
    {
        TheCharacter c = ToLevel(1);
        // teleport into the pen's right side
        c.transform.position = new Vector3(36.4f, 2.8f, 0f);
        Wait(1f);
        TheEngine.KeyDown(KeyCode.A); TheEngine.Step(); TheEngine.KeyUp(KeyCode.A); TheEngine.Step();
        Key(KeyCode.Space);
        for (int i = 0; i < 90; i++) { TheEngine.Step(); if (i % 15 == 0) { P("shot " + i, c); foreach (GameObject g in TheEngine.SceneObjects()) if (g.activeInHierarchy && (g.GetComponent<TheEnemy>() || g.GetComponent<TheBullet>())) output.WriteLine("   " + g.name + " " + g.transform.position + " " + (g.GetComponent<TheEnemy>() ? g.GetComponent<TheEnemy>().eState.ToString() : "")); } }
        c.transform.position = new Vector3(39f, 2.8f, 0f);
        Wait(0.5f);
        P("before thorn", c);
        WalkTo(c, 41.5f);
        P("after thorn", c);
        Wait(3.5f);
        WalkTo(c, 43.5f);
        GameObject step = GameObject.Find("LadderStep");
        float last = step.transform.position.x;
        for (int i = 0; i < 600 && !(step.transform.position.x < 45.3f && step.transform.position.x < last); i++) { last = step.transform.position.x; TheEngine.Step(); }
        WalkTo(c, 45f);
        P("stepped on", c);
        for (int i = 0; i < 600 && step.transform.position.x < 52.9f; i++) TheEngine.Step();
        P("at far end", c);
        TheEngine.KeyDown(KeyCode.D); Key(KeyCode.W); for (int k = 0; k < 40; k++) TheEngine.Step(); TheEngine.KeyUp(KeyCode.D); Wait(1f);
        P("on G3", c);
        WalkTo(c, 62f);
        Wait(0.5f);
        P("at flag", c);
        output.WriteLine("note " + (GameObject.Find("NoteContent") ? GameObject.Find("NoteContent").GetComponent<UnityEngine.UI.Text>().text : "-"));
        Click("NoteOK");
        WalkTo(c, 59f);
        Key(KeyCode.W);
        Wait(1.5f);
        P("star", c);
        WalkTo(c, 62f);
        Wait(3f);
        P("flag2", c);
        output.WriteLine("complete " + Shown("CompleteTitle"));
        foreach (string e in TheEngine.LIST_EXCEPTION) output.WriteLine(e);
    }
}
