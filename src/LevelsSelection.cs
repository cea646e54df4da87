/*
 * Fills a grid from ScreenController's current mode with one button per level, keeping a map from
 * each button back to its level for clicks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level list of the current mode: each level with its number, lock and stars. A click on an
/// unlocked level starts it through PreGame.
/// </summary>
public class LevelsSelection : MonoBehaviour {

	public GameObject grid;
	public GameObject levelTemplate;
	public StarSlider starSlider;
	public StarCount starCount;

	private Dictionary<GameObject, SingleLevel> items = new Dictionary<GameObject, SingleLevel>();

	public void Init(){
		// Buttons from an earlier Init are destroyed and the map is cleared first, so calling Init
		// again leaves no duplicate buttons or stale click targets.
		foreach(GameObject item in items.Keys){
			Destroy(item);
		}
		items.Clear();

		SingleMode mode = ScreenController.getInstance().currentMode;
		foreach(SingleLevel level in mode.levels){
			GameObject item = NGUITools.AddChild(grid, levelTemplate);
			item.name = "Level_" + level.position;
			// Buttons sit 200 units apart along x, starting from 0, so position 3 lands at 400.
			item.transform.localPosition = new Vector3((level.position - 1) * 200, 0, 0);
			NGUITools.SetActive(item, true);
			item.transform.Find("Number").GetComponent<UILabel>().text = "" + level.position;
			NGUITools.SetActive(item.transform.Find("Lock").gameObject, !level.unlocked);
			for(int i = 1; i <= 3; i++){
				// Star i shows when the level has at least i stars, so 2 stars shows Star1 and
				// Star2 and hides Star3.
				NGUITools.SetActive(item.transform.Find("Star" + i).gameObject, level.stars >= i);
			}
			UIEventListener.Get(item).onClick = OnLevelClick;
			items.Add(item, level);
		}

		starSlider.Init(mode.getActiveStars(), mode.getStars());
		starCount.Init(mode.getActiveStars(), mode.getStars());
	}

	private void OnLevelClick(GameObject item){
		SingleLevel level = items[item];
		if(level.unlocked){
			ScreenController.getInstance().currentLevel = level;
			Application.LoadLevel("PreGame");
		}
	}
}
