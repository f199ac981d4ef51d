/// <summary>
/// One row of the bonus table: the coins or gems a level gives by its stars, from iValueMin to
/// iValueMax.
/// </summary>
[System.Serializable]
public class TheBonus
{
    public string strID;
    public int iValueMin;
    public int iValueMax;
}
