/*
 * Each time the object is enabled, waits fTimeLife scaled seconds, then deactivates it for Active
 * or destroys it for Destroy; any other value leaves it as is.
 */
using UnityEngine;
using System.Collections;

public class TimeLife : MonoBehaviour {
	
	[SerializeField] private float fTimeLife ; 
	public TheEnumDefine.TIMELIFE eTimeLife ;
	// Use this for initialization
	void OnEnable () 
	{
		StartCoroutine(IeTimeLife(fTimeLife)) ; 
	}
	
	IEnumerator IeTimeLife (float _time)
	{
		yield return new WaitForSeconds(_time) ;
		switch (eTimeLife)
		{
		case TheEnumDefine.TIMELIFE.Active:
			this.gameObject.SetActive(false) ;
			break ; 
			
		case TheEnumDefine.TIMELIFE.Destroy:
			Destroy(this.gameObject) ; 
			break ; 
		}
	}
}
