/*
 * Toggles a linked GameObject together with the culling flag on TheEnemy, when that component is
 * present.
 */
using UnityEngine;

public class TheOcclusionCullingUnit : MonoBehaviour 
{
	public GameObject objOcclusionGameobject;

	// Use this for initialization
	void Start () 
    {
		// Hiding at Start keeps the object off until a trigger enter turns it on.
		OcclusionCulling_Off();
	}
	
    // HIỂN THỊ 
	public void OcclusionCulling_On()
    {
		objOcclusionGameobject.SetActive (true);

        // ENEMY MONSTER
        if(GetComponent<TheEnemy>())
        {
            GetComponent<TheEnemy>().bOcclusionCulling = true;
        }
    }
	// ẨN ĐI 
	public void OcclusionCulling_Off()
    {
		objOcclusionGameobject.SetActive (false);

        // ENEMY MONSTER
        if (GetComponent<TheEnemy>())
        {
            GetComponent<TheEnemy>().bOcclusionCulling = false;
        }
    }
}
