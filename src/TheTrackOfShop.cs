/*
 * Drives one shop row: Start copies the item config at INDEX_OF_LIST_ITEM_CONFIG from the shop
 * manager, binds UI found by child index (0 title, 3 comment, 4 buy button, optional 5 count) and
 * shows the price. A buy click plays the animator and runs the Buy coroutine, which charges coins
 * or gems through the player manager, grants the item by its id, then refreshes the counts and the
 * coin and gem texts. Player data is saved on disable and after an IAP grant.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI ; 

public class TheTrackOfShop : MonoBehaviour {
	
	public int INDEX_OF_LIST_ITEM_CONFIG ; 
	
	private Text txtTitle , txtComment , txtPrice ,txtNumber ; 
	private Image imaIconPrice ; 
	private Button buBuy ; 
	
	private TheItemForShop _theItem = new TheItemForShop() ; 
	private Animator _animator ;
	// Use this for initialization
	void Start ()
	{
		_animator = this.GetComponent<Animator>() ; 
		// Kept off until the first buy click so the row stays still when shown.
		_animator.enabled = false; 
		_theItem = TheShopManager.Instance.LIST_ITEM_CONFIG[INDEX_OF_LIST_ITEM_CONFIG] ; 
		txtTitle = this.transform.GetChild(0).GetComponent<Text>() ; 
		txtComment = this.transform.GetChild(3).GetComponent<Text>() ; 
		
		// GetChild throws when there is no sixth child; the empty catch leaves txtNumber null,
		// which ShowNumber and the font sizing check for.
		try {
			txtNumber = this.transform.GetChild(5).GetComponent<Text>() ; 
		} catch {
			
		}
		
		buBuy = this.transform.GetChild(4).GetComponent<Button>() ; 
		
		txtPrice = buBuy.transform.GetChild(0).GetComponent<Text>() ; 
		imaIconPrice = buBuy.transform.GetChild(1).GetComponent<Image>() ; 
		buBuy.onClick.AddListener (() => {
			ButtonBuy ()  ; 
		});
		
		txtTitle.text = _theItem.strNamePack ; 
		txtComment.text = _theItem.strComment ; 
		
		// First nonzero price wins, coin then gem then dollar; Color.white * 0 has zero alpha, so
		// the dollar case hides the icon.
		if ( _theItem.intPriceCoin != 0) {
			txtPrice.text = _theItem.intPriceCoin.ToString() ; 
			imaIconPrice.sprite = TheShopManager.Instance.sprCoin ; 
		} else if ( _theItem.intPriceGem != 0 ) {
			txtPrice.text = _theItem.intPriceGem.ToString() ; 
			imaIconPrice.sprite = TheShopManager.Instance.SpriGem ; 
		} else if (_theItem.intPriceDollar != 0 ) {
			txtPrice.text = _theItem.intPriceDollar.ToString() + "$"; 
			imaIconPrice.color = Color.white *0 ; 
		}
		
		ShowNumber() ; 
		
		// Integer division ties text size to screen width: 1080 px gives 30, 19 and, for the
		// count, 27.
		txtTitle.fontSize = Screen.width / 35 ; 
		txtComment.fontSize = Screen.width / 55 ; 
		txtPrice.fontSize = Screen.width / 35 ;
		
		if ( txtNumber ) 
		{
			txtNumber.fontSize = Screen.width / 40 ; 
		}
	}
	
	/// <summary>
	/// On first activation OnEnable runs before Start, so txtNumber is still null and ShowNumber
	/// returns; later enables refresh the count.
	/// </summary>
	void OnEnable ()
	{
		ShowNumber() ; 
	}
	
	void ButtonBuy ()
	{
		if (!_animator.enabled) {
			_animator.enabled = true ; 
		}
		_animator.Play(0) ; 
		// Each click starts its own coroutine, so rapid clicks each attempt a purchase.
		StartCoroutine (Buy ()) ; 
	}
	
	IEnumerator Buy ()
	{
		// A realtime wait ignores Time.timeScale, so it finishes even while the game is paused.
		yield return new WaitForSecondsRealtime (0.2f) ; 
		// Coin packs cost gems: with 25 gems, a pack priced 10 gems giving 100 coins leaves 15
		// gems and adds 100 coins.
		if ( _theItem.sTyle == "coin") {
			if ( ThePlayerManager.Instance.GetValue("current_gem") >= _theItem.intPriceGem ) {
				ThePlayerManager.Instance.AddValue("current_gem" , - _theItem.intPriceGem) ; 
				ThePlayerManager.Instance.AddValue("current_coin" , _theItem.intNumberToGet ); 
				TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.TouchEatting_Coin ,1 ) ; 
				TheAnalytics.Instance.BuyCoin(_theItem.strID) ; 
				
			} else {
				Note.SetContentForNote(Note.CONTENT.HaveNotEnoughtGem) ; 
				ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.Note) ; 
				
			}
		}
		
		if ( _theItem.sTyle == "item" ) {
			
			// Coin price takes precedence over gem price; with both zero nothing is charged and
			// the item is still granted.
			if ( _theItem.intPriceCoin != 0) {
				if ( ThePlayerManager.Instance.GetValue("current_coin") >= _theItem.intPriceCoin ) {
					ThePlayerManager.Instance.AddValue("current_coin" , -_theItem.intPriceCoin ) ; 
					TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.TouchEatting_Coin ,1 ) ; 
				} else {
					Note.SetContentForNote(Note.CONTENT.HaveNotEnoughtCoin) ; 
					ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.Note) ; 
					TheEventManager.EventCallUpdateCoinText() ; 
					TheEventManager.EventCallUpdateGemText() ; 
					// Leaving here skips the grant and the refresh at the end, hence the text
					// updates just above.
					yield break ; 
				}
			} else if ( _theItem.intPriceGem != 0) {
				
				if ( ThePlayerManager.Instance.GetValue("current_gem") >= _theItem.intPriceGem ) {
					ThePlayerManager.Instance.AddValue("current_gem" , - _theItem.intPriceGem ) ; 
					TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.TouchEatting_Coin ,1 ) ; 
				} else {
					Note.SetContentForNote(Note.CONTENT.HaveNotEnoughtGem) ; 
					ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.Note) ; 
					TheEventManager.EventCallUpdateCoinText() ; 
					TheEventManager.EventCallUpdateGemText() ; 
					yield break ; 
				}
			}
			
			switch( _theItem.strID)
			{
			case "item_heart" :
				// A heart at max refunds the price already deducted, for a net cost of zero;
				// otherwise one heart is added regardless of intNumberToGet.
				if ( ThePlayerManager.Instance.iCURRENT_HEART == ThePlayerManager.Instance.iMaxHeart) {
					if ( _theItem.intPriceCoin != 0 ) {
						ThePlayerManager.Instance.AddValue("current_coin" , _theItem.intPriceCoin ) ; 
					} else if (_theItem.intPriceGem != 0) {
						ThePlayerManager.Instance.AddValue("current_gem" , _theItem.intPriceGem ) ; 
					}
				} else {
					ThePlayerManager.Instance.iCURRENT_HEART ++ ; 
					txtComment.text = "You HAVE get " + ThePlayerManager.Instance.iCURRENT_HEART + "/" + ThePlayerManager.Instance.iMaxHeart + "  Hearts!\n ONLY 1 time"; 
				}
				TheEventManager.EventCallUpdateHeartUi() ; 
				break ; 
				
			case "item_bullet" :
				ThePlayerManager.Instance.AddValue("current_bullet" , _theItem.intNumberToGet ) ; 
				TheEventManager.EventCallUpdateBulletText() ; 
				break ; 
				
			case "item_shoes" :
				ThePlayerManager.Instance.AddValue("current_shoes" , _theItem.intNumberToGet ) ; 
				break ; 
				
			case "item_shield" :
				ThePlayerManager.Instance.AddValue("current_shield" , _theItem.intNumberToGet ) ; 
				break ; 
				
			case "item_marget" :
				ThePlayerManager.Instance.AddValue("current_marget" , _theItem.intNumberToGet ) ; 
				break ; 
				
			case "item_add_time" :
				ThePlayerManager.Instance.AddValue("current_time_skill" , _theItem.intNumberToGet ) ; 
				break ; 
				
			}
			
			yield return new WaitForSecondsRealtime(0.05f) ; 
			ShowNumber() ; 
			
			TheAnalytics.Instance.BuyItem(_theItem.strNamePack) ; 
			
		}
		
		// Reached by both branches, and by any sTyle other than coin or item.
		TheEventManager.EventCallUpdateCoinText() ; 
		TheEventManager.EventCallUpdateGemText() ; 
		
	}
	
	/// <summary>
	/// Grants intNumberToGet gems with no price check and saves at once; Start does not wire it to
	/// buBuy.
	/// </summary>
	public void ButtonIAP ()
	{
		TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.TouchEatting_Gem ,1 ) ; 
		ThePlayerManager.Instance.AddValue("current_gem" , _theItem.intNumberToGet ) ; 
		
		TheGameInfomation.Instance.SavePlayerData () ; 
		TheEventManager.EventCallUpdateGemText() ; 
		
		TheAnalytics.Instance.IAP(INDEX_OF_LIST_ITEM_CONFIG) ; 
	}
	
	private void ShowNumber ()
	{
		// Rows without a count text skip updates; ids other than the six below leave the text
		// unchanged.
		if ( txtNumber == null ) 
			return ; 
		
		switch (_theItem.strID ){
		case "item_heart":
			txtNumber.text = ThePlayerManager.Instance.iCURRENT_HEART + "/" + ThePlayerManager.Instance.iMaxHeart ; 
			txtComment.text = "You HAVE get " + ThePlayerManager.Instance.iCURRENT_HEART + "/" + ThePlayerManager.Instance.iMaxHeart + "  Hearts!\n ONLY 1 time"; 
			return ; 
		case "item_bullet":
			txtNumber.text = ThePlayerManager.Instance.GetValue("current_bullet").ToString()  ; 
			return ; 
		case "item_shoes":
			txtNumber.text = ThePlayerManager.Instance.GetValue("current_shoes").ToString()  ; 
			return ; 
		case "item_shield":
			txtNumber.text = ThePlayerManager.Instance.GetValue("current_shield").ToString()  ; 
			return ; 
		case "item_marget":
			txtNumber.text = ThePlayerManager.Instance.GetValue("current_marget").ToString()  ; 
			return ; 
		case "item_add_time":
			txtNumber.text = ThePlayerManager.Instance.GetValue("current_time_skill").ToString()  ; 
			return ; 
			
		}
	}
	
	void OnDisable ()
	{
		// Skips the save when the game-information instance test fails.
		if ( TheGameInfomation.Instance )
			TheGameInfomation.Instance.SavePlayerData () ; 
	}
}
