/*
 * Opens the link held in its banner data when the item is clicked.
 */
using UnityEngine;

public class MGBannerItem : MonoBehaviour {

	public MGBanners.BannerData data;

	public void OnClick()
	{
                Debug.Log(data.link);
                Application.OpenURL(data.link);	
	}
}
