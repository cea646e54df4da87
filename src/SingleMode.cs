/*
 * Describes a playable mode whose unlock state lives in PlayerPrefs, either as a store key set on
 * purchase or as a per-truck key; it also totals the stars of its levels and finds the level after
 * the current one.
 */
using UnityEngine;

public class SingleMode : Inapp
{
	public SingleTruck truck;
	public SingleLevel[] levels;

	// Mode specific
	public Modes.ModeTypes difficulty;
	public int starsNeeded;
	public int degree;
	
	public string name = string.Empty;
	public string description = string.Empty;
	
	public SingleMode nextMode;
	public SingleTruck nextTruck;
	
	public bool storeUnlocked {
		get {
			if (inappKey != string.Empty) {
				if (PlayerPrefs.HasKey(inappKey)) {
					return true;
				}
				return false;
			}
			return true;
		}
		set {
			// Setting false does nothing; setting true also marks every unlockOther key, then
			// saves.
			if (value) {
				if (unlockOther.Length > 0) {
					foreach (Inapp i in unlockOther) {
						PlayerPrefs.SetInt(i.inappKey, 1);
					}
				}
				
				PlayerPrefs.SetInt(inappKey, 1);
				PlayerPrefs.Save();
			}
		}
	}
	
	public bool unlocked {
		get {
			if (parent != null && parent.unlocked) {
				return true;
			}
			// The per-truck key is inappKey, "_" and truck.num: inappKey "m" with num 2 gives
			// "m_2".
			if (storeUnlocked || PlayerPrefs.HasKey(inappKey + "_" + truck.num)) {
				return true;
			}
			return false;
		}
		set {
			// Only the Mode unlock is considered; independently of the Inapp unlock.
			PlayerPrefs.SetInt(inappKey + "_" + truck.num, 1);
			PlayerPrefs.Save();
		}
	}
	
	public int getActiveStars() {
		int active = 0;
		foreach (SingleLevel level in levels) {
			active += level.stars;
		}
		return active;
	}
	
	public int getStars() {
		// Each level counts for at most three stars.
		return levels.Length * 3;
	}
	
	public SingleLevel getNextLevel() {
		if (ScreenController.getInstance().currentLevel != null) {
			bool doReturn = false;
			// Returns the level after the one matching currentLevel; null if that level is last or
			// not in this mode.
			foreach (SingleLevel level in levels) {
				if (doReturn) {
					doReturn = false;
					return level;
				}
				if (level == ScreenController.getInstance().currentLevel) {
					doReturn = true;
				} 
			}
			return null;
		} else {
			return null;
		}
	}
}
