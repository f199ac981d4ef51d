/*
 * Spawns a level chunk's content at Start, treating each child transform as a marker and choosing
 * what to place by eItemTyle. Child counts are cached before each loop and spawned objects join as
 * later children, so only the original markers are visited. Background objects alone are placed at
 * marker world positions without a parent.
 */
using UnityEngine;
using System;

public class TheLevelComponent : MonoBehaviour {

	public TheEnumDefine.ITEMS_IN_GAME eItemTyle ;
	
	// Use this for initialization
	void Start () {
		CreateLevel () ; 
	}
	
	public void CreateLevel () {

		// LostBlood markers become passable trigger items; this if stands apart from the chain
		// below, so LostBlood then also reaches the final else and gets pooled copies.
		if ( eItemTyle == TheEnumDefine.ITEMS_IN_GAME.LostBlood ) {

			int length = this.transform.childCount ; 
			for (int i = 0; i < length; i++) { 
				
				this.transform.GetChild (i).gameObject.AddComponent<TheItemProperties>() ; 
				this.transform.GetChild (i).GetComponent<TheItemProperties>().eItemTyle = eItemTyle ; 
				this.transform.GetChild (i).GetComponent<TheItemProperties>().bPlayerCanGoCross = true ; 
				this.transform.GetChild (i).GetComponent<BoxCollider2D>().isTrigger = true ; 
				
			}
			
		}
		
		if ( eItemTyle == TheEnumDefine.ITEMS_IN_GAME.BackgroundObj) {
			
			int length = this.transform.childCount ; 
			
			for (int i = 0; i < length; i++) { 
				
				// Random.Range with ints excludes the max, so a list of 4 gives an index from 0 to
				// 3.
				int intCount = ThePoolingManager.Instance.LIST_BACKGROUND_OBJ_IN_GAME[(int) TheLevelPrefab.Instance.eBackgroundOfWorld].LIST_BACKGROUND_OBJ.Count  ; 
				intCount = UnityEngine.Random.Range(0, intCount) ; 
				
				Instantiate(ThePoolingManager.Instance.LIST_BACKGROUND_OBJ_IN_GAME[(int) TheLevelPrefab.Instance.eBackgroundOfWorld].LIST_BACKGROUND_OBJ[intCount] , this.transform.GetChild(i).position , Quaternion.identity) ; 
				
			}
			
		} else if ( eItemTyle == TheEnumDefine.ITEMS_IN_GAME.Enemy_Move_Horizontal)  {
			
			TheLevelPrefab _theLevelPrefab = GameObject.FindGameObjectWithTag("isLevelPrefab").GetComponent<TheLevelPrefab>() ;
			
			// With no enemy kinds listed for this level, nothing is spawned.
			if ( _theLevelPrefab.LIST_ENEMY_IN_GAME.Count == 0 ) 
				return ; 
			
			int length = this.transform.childCount ; 
			
			for (int i = 0; i < length; i++) { 
				
				int intEnemy = UnityEngine.Random.Range(0, _theLevelPrefab.LIST_ENEMY_IN_GAME.Count ) ; 
				
				TheEnumDefine.ENEMIE_MOVE_HORIZONTAL eEnemyHorizon = _theLevelPrefab.LIST_ENEMY_IN_GAME[intEnemy] ; 
				
				GameObject PrefModel = ThePoolingManager.Instance.LIST_ENEMY_MOVE_HORZONTAL_IN_GAME[(int) eEnemyHorizon]._preGameobj ; 
				PrefModel = Instantiate(PrefModel) ;
				PrefModel.transform.SetParent (this.transform) ; 
				// Offset by (0.5, 0.5, 0.5): a marker at (2, 3, 0) puts the enemy at (2.5, 3.5,
				// 0.5).
				PrefModel.transform.localPosition = this.transform.GetChild(i).localPosition + Vector3.one *0.5f ;
				
			}
			
		} else if ( eItemTyle == TheEnumDefine.ITEMS_IN_GAME.BrickRandom) {
			
			int length = this.transform.childCount ; 
			GameObject ItemTarget ; 
			int intRandom = 0 ; 
			
			if ( length > 0 ) {
				for (int i = 0; i < length; i++) { 
					// Values run 0 to 100, so below 10 is 10 of 101 outcomes, about a 9.9% chance
					// of a gift brick.
					intRandom = UnityEngine.Random.Range(0, 101 ) ; 
					if ( intRandom < 10 )
						ItemTarget = ThePoolingManager.Instance.GetObjFromPooling(TheEnumDefine.ITEMS_IN_GAME.BrickGift) ;
					else 
						ItemTarget = ThePoolingManager.Instance.GetObjFromPooling(TheEnumDefine.ITEMS_IN_GAME.BrickBrown) ;
					GameObject PrefModel = Instantiate(ItemTarget) ; 
					PrefModel.transform.SetParent (this.transform) ; 
					PrefModel.transform.localPosition = this.transform.GetChild(i).localPosition + Vector3.one *0.5f ;
				}
				
			}
			
		} else {
			
			int length = this.transform.childCount ; 
			
			if ( length > 0 ) {
				GameObject ItemTarget = ThePoolingManager.Instance.GetObjFromPooling(eItemTyle);
				// The prefab is fetched once for all markers; a null result spawns nothing.
				if (ItemTarget ) {
					for (int i = 0; i < length; i++) { 
						GameObject PrefModel = Instantiate(ItemTarget) ; 
						PrefModel.transform.SetParent (this.transform) ; 
						PrefModel.transform.localPosition = this.transform.GetChild(i).localPosition + Vector3.one *0.5f ;
					}
				}
			}
		}
	}
}
