/*
 * Serializable record of a world's name and its integer star values.
 */
using System.Collections.Generic ; 

[System.Serializable]
public class TheStarLevelOfWorld  {
	
	public string strNameOfWorld ; 
	
	public List <int> LIST_STAR = new List<int>()  ; 
	
}
