/// <summary>
/// Nests the enum types shared by gameplay code, such as item kinds, character statuses and enemy
/// kinds. Each member's value is its position counted from zero, e.g. Ground is 0 and Eatting_Coin
/// is 7, so inserting or reordering members changes the numbers Unity stores for serialized enum
/// fields.
/// </summary>
public class TheEnumDefine
{
    public enum ITEMS_IN_GAME
    {
        Ground,
        BrickBrown,
        BrickBlue,
        BrickGift,
        Steal,
        Flag,
        Eatting_Star,
        /// <summary>
        /// TheComponentMarget checks for this value before attaching TheCoin.
        /// </summary>
        Eatting_Coin,
        Ladder,
        LostBlood,
        Eatting_Heart,
        Jumper,
        Eatting_Bullet,
        Eatting_Marget,
        Eatting_Shoes,
        Eatting_Shield,
        CheckPoint,
        CharacterPlayer,
        LimitSpaceForEnemies,
        Enemy_Move_Horizontal,
        Enemy_Move_Vertical,
        Enemy_Fly_Horizontal,
        BackgroundObj,
        BrickRandom,
        EattingGem,
    }

    public enum CHARACTER_SENSOR
    {
        Head,
        Body,
        Left,
        Right,
        Foot
    }

    public enum CHARACTER_ACTION
    {
        Idiel,
        MoveLeft,
        MoveRight
    }

    public enum CHARACTER_STATUS
    {
        TouchGround,
        Jump1,
        Jump2,
        Temp,
        CantJump
    }

    public enum ENEMIE_MOVE_HORIZONTAL
    {
        Dog,
        Dragon,
        KingKong,
        Monster,
        Snail,
        Snowman,
        Turtle,
        Viking,
        YellowMan
    }
    public enum ENEMIE_FLY_HORIZONTAL
    {
        Bee
    }
    public enum SKILL_OF_PLAYER
    {
        Marget,
        FasterShoes,
        Shield
    }

    public enum WORLD_IN_GAME
    {
        World1,
        World2,
        World3
    }

    /// <summary>
    /// TheCharacter holds BeProtected while its red flash runs and returns to Normal when the flash
    /// ends.
    /// </summary>
    public enum CHARACTER_SPECIAL_STATUS
    {
        Normal,
        BeProtected,
    }

    public enum TIMELIFE
    {
        Active,
        Destroy,
    }
}
