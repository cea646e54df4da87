/*
 * Queues unlock messages and shows them one at a time in a popup. OpenPopup adds to the list, a
 * coroutine polling every half second displays and removes the head entry while isPopupOpen is
 * true, and ClosePopup hides the popup and sets the flag again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementsUnlocked : MonoBehaviour {

	public GameObject popup;
	public UILabel newTank;
	public UILabel newMode;
	public List<string> list;
	public bool isPopupOpen;
	public UILabel label;
	
	void Awake()
	{
		list = new List<string>();
		StartCoroutine("WaitForPopup");
		NGUITools.SetActive(popup, false);
	}
	
	void Update()
	{
		
	}
	
	public void OpenPopup(string type)
	{
		Debug.Log("OpenPopup");
		list.Add(type);
		// Setting the flag lets the poll show the next queued entry, unless one is on screen.
		if(!popup.activeSelf) isPopupOpen = true;
	}
	
	private void ShowPopup(string type)
	{
		NGUITools.SetActive(popup, true);
		label.text = "You've unlocked " + type;
	}
	
	public void ClosePopup()
	{
		NGUITools.SetActive(popup, false);
		isPopupOpen = true;
	}
	
	/// <summary>
	/// Runs for the object's lifetime; each shown entry clears isPopupOpen, so the next waits for
	/// ClosePopup.
	/// </summary>
	private IEnumerator WaitForPopup()
	{
		
		yield return new WaitForSeconds(0.5f);
		while (true)
		{
			yield return new WaitForSeconds(0.5f);
			if (list.Count > 0 && isPopupOpen)
			{
				this.ShowPopup(list[0]);
				list.RemoveAt(0);
				isPopupOpen = false;
			}
			
		}
		
		
		
	}
}
