/*
 * Purchase button for a game mode: hides its buttons once the in-app item is unlocked, starts a
 * purchase on click, and on success restarts the game and hides the lost screen.
 */
using UnityEngine;

public class BuyGameMode : MonoBehaviour {

	public Inapp inapp;
	public GameObject buttonContainer;
	public GameObject lostContainer;
	
	void OnEnable()
	{
		if(this.inapp.unlocked) {
			NGUITools.SetActive(this.buttonContainer, false);	
		}
	}
	
	void OnClick()
	{		
		MGPaymentSystem.getInstance().buyItem(this.inapp, this.gameObject);
	}
	
	public void purchaseSuccessful()
	{
		GameController.getInstance().restartGame();
		NGUITools.SetActive(this.lostContainer, false);
	}
}
