/*
 * Asset describing one level, which loads the level prefab and proxies the player's progress
 * through PlayerPrefs. Each progress key is built as "level_" + number + "_" + field name, so
 * number picks out which saved values a given asset reads and writes. Getters fall back to 0 or
 * false when a key is missing. Setters write straight to PlayerPrefs, and some of them also raise
 * the shared newData flag.
 */
using UnityEngine;

//This class saves and loads the settings for a single level
public class SingleLevel : ScriptableObject {
	public int number; //Level number
	public int position; //The order of the levels changes with the weather, but even after the change you need to know the level number
    public int targetTime;
    public int targetTime2;
    public int targetTime3;
    public bool isUnlocked;

    /// <summary>
    /// Joined with number, so number 5 loads "Levels/Level_5" from a Resources folder.
    /// </summary>
    private string levelsResourcesPath = "Levels/Level_";

    private int _stars;
    private bool _unlocked;
    private bool completed;
    private int _highscore;
    private int _score;

    /// <summary>
    /// Static, so it is shared by every level. It starts true, and only the stars and score setters
    /// set it again.
    /// </summary>
    public static bool newData = true;

    public GameObject LoadLevel() {
        Debug.Log(levelsResourcesPath + number);
        // The cast yields null when no GameObject asset exists at that path.
        GameObject rGLevel = Resources.Load(levelsResourcesPath + number, typeof(GameObject)) as GameObject;
        // Spawns the level at the world origin with no rotation, using the hierarchical-prefab
        // route when the prefab supports it.
        HierarchicalPrefabUtility.Instantiate( rGLevel, Vector3.zero, Quaternion.identity);
        return rGLevel;
    }
	
	public int stars {
		get {
			// The getter reads PlayerPrefs each time; the private _stars copy written by the
			// setter is never consulted.
			if(PlayerPrefs.HasKey("level_" + number + "_stars")) {
				 return PlayerPrefs.GetInt("level_" + number + "_stars");
			} else {
				return 0;
			}
		}
		set {
            newData = true;
			_stars = value;
			PlayerPrefs.SetInt("level_" + number + "_stars", value);
		}
	}

    public int score
    {
        get
        {
            if (PlayerPrefs.HasKey("level_" + number + "_score"))
            {
                return PlayerPrefs.GetInt("level_" + number + "_score");
            }
            else
            {
                return 0;
            }
        }
        set
        {
            newData = true;
            _score = value;
            PlayerPrefs.SetInt("level_" + number + "_score", value);
        }
    }

    private static int allStars;
    private static SingleLevel[] dbMods;

    public static int getActiveStars()
    {
        return 0;
    }

	public bool unlocked {
		get {
            // The serialized isUnlocked flag overrides saved state. The setter does not clear it,
            // so assigning false still reads as true for such a level.
            if (isUnlocked)
            {
                return true;
            }
            else if (PlayerPrefs.HasKey("level_" + number + "_unlocked")) {
				// Stored as 1 or 0. Any other saved integer reads as locked.
				if(PlayerPrefs.GetInt("level_" + number + "_unlocked") == 1) {
					return true;
				} else {
					return false;
				}
			} else {
				return false;
            }
        }
		set {
			_unlocked = value;
			if(value == true) {
				PlayerPrefs.SetInt("level_" + number + "_unlocked", 1);
			} else {
				PlayerPrefs.SetInt("level_" + number + "_unlocked", 0);
			}
		}
	}

	public int highscore {
		get {
			if(PlayerPrefs.HasKey("level_" + number + "_highscore")) {
				 return PlayerPrefs.GetInt("level_" + number + "_highscore");
			} else {
				return 0;
			}
		}
		set {
			_highscore = value;
			// Overwrites whatever is stored, with no comparison against the previous best. Unlike
			// stars and score, it does not raise newData.
			PlayerPrefs.SetInt("level_" + number + "_highscore", value);
		}
	}

	public bool speedBadge { 
		get {
			if(PlayerPrefs.HasKey("level_" + number + "_speedBadge")) {
				// Badges use the same 1/0 encoding as unlocked. A missing key reads as no badge.
				if(PlayerPrefs.GetInt("level_" + number + "_speedBadge") == 1) {
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		} 
		set {
			if(value == true) {
				PlayerPrefs.SetInt("level_" + number + "_speedBadge", 1);
			} else {
				PlayerPrefs.SetInt("level_" + number + "_speedBadge", 0);
			}
		}
	}

	public bool cleanBadge {
		get {
			if(PlayerPrefs.HasKey("level_" + number + "_cleanBadge")) {
				if(PlayerPrefs.GetInt("level_" + number + "_cleanBadge") == 1) {
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		} 
		set {
			if(value == true) {
				PlayerPrefs.SetInt("level_" + number + "_cleanBadge", 1);
			} else {
				PlayerPrefs.SetInt("level_" + number + "_cleanBadge", 0);
			}
		}
	}

	public bool precisionBadge {
		get {
			if(PlayerPrefs.HasKey("level_" + number + "_precisionBadge")) {
				if(PlayerPrefs.GetInt("level_" + number + "_precisionBadge") == 1) {
					return true;
				} else {
					return false;
				}
			} else {
				return false;
			}
		} 
		set {
			if(value == true) {
				PlayerPrefs.SetInt("level_" + number + "_precisionBadge", 1);
			} else {
				PlayerPrefs.SetInt("level_" + number + "_precisionBadge", 0);
			}
		}
	}

    public int levelNumber
    {
        get
        {
            // Maps number onto the range 1 to 8. For example, 11 gives 3, and 16 gives 8 because a
            // remainder of 0 becomes 8. C# keeps the sign of the dividend, so a negative number
            // stays negative: -3 gives -3.
            int mod = number % 8;
            if (mod == 0)
            {
                mod = 8;
            }
            return mod;
        }
    }
}
