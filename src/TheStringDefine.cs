/// <summary>
/// Collects string constants so other code can use these values by name instead of repeating the
/// literals.
/// </summary>
public class TheStringDefine
{
    public const string TAB_GROUND          = "isGround";
    public const string TAB_CHARACTER       = "isCharacter";
    public const string TAB_FLAG            = "isFlag";
    public const string TAB_DEADLINE        = "isDeadline";
    public const string TAB_BRICK           = "isBrick";
}
