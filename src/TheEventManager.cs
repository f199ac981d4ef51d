/// <summary>
/// Static parameterless events that any code raises through the matching Event* method. Each method
/// checks for subscribers first, because invoking a null delegate throws. Being static, the events
/// keep their handlers, and the objects those handlers belong to, until they are removed with -=.
/// </summary>
public class TheEventManager
{
    // TRIGGER
    public delegate void MyEvent();
    public static event MyEvent OnHitStar;
    public static void EventHitStar()
    {
        if (OnHitStar != null)
            OnHitStar();
    }

    public static event MyEvent OnHitEnemy;
    public static void EventHitEnemy()
    {
        if (OnHitEnemy != null)
            OnHitEnemy();
    }

    public static event MyEvent OnShot;
    /// <summary>
    /// TheCharacter.Shot raises this after a bullet is fired.
    /// </summary>
    public static void EventPlayerShot()
    {
        if (OnShot != null)
            OnShot();
    }

    public static event MyEvent OnUpdateCoinText;
    public static void EventCallUpdateCoinText()
    {
        if (OnUpdateCoinText != null)
            OnUpdateCoinText();
    }

    public static event MyEvent OnUpdateGemText;
    public static void EventCallUpdateGemText()
    {
        if (OnUpdateGemText != null)
            OnUpdateGemText();
    }

    public static event MyEvent OnUpdateBulletText;
    public static void EventCallUpdateBulletText()
    {
        if (OnUpdateBulletText != null)
            OnUpdateBulletText();
    }

    public static event MyEvent OnUpdateHeart;
    public static void EventCallUpdateHeartUi()
    {
        if (OnUpdateHeart != null)
            OnUpdateHeart();
    }

    public static event MyEvent OnUpdateSkillNumber;
    public static void EventCallUpdateSkillNumber()
    {
        if (OnUpdateSkillNumber != null)
            OnUpdateSkillNumber();
    }
}
