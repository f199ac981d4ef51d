/*
 * Acts as a 2D trigger that shows any overlapping TheOcclusionCullingUnit on enter and hides it on
 * exit; colliders without that component are ignored.
 */
using UnityEngine;


// QUẢN LÝ KÍCH HOẠT VIỆC NHẬN THÚC 1 GAMEOBJECT

public class TheOcclusionCullingMaster : MonoBehaviour 
{
	private void OnTriggerEnter2D(Collider2D other) {
		if (!other.GetComponent<TheOcclusionCullingUnit>())
			return;
		other.GetComponent<TheOcclusionCullingUnit> ().OcclusionCulling_On();
	
	}

	private void OnTriggerExit2D(Collider2D other) {
		if (!other.GetComponent<TheOcclusionCullingUnit>())
			return;
		other.GetComponent<TheOcclusionCullingUnit> ().OcclusionCulling_Off();
		
	}
}
