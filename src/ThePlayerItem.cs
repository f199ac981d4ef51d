/// <summary>
/// Serializable pair of an item id string and a count.
/// </summary>
[System.Serializable]
public class ThePlayerItem  {
	
	public string strId  = string.Empty ; 
	public int iNumber ; 
}
