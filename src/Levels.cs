/*
 * Keeps the static list of Level records for the current mode and stores each level's progress in
 * PlayerPrefs. Levels are numbered from 1, so lookups read index number minus one, and
 * currentLevel picks the active entry. Each Level's constructor reads its three badge flags,
 * unlock state and best score from keys joined with underscores: difficulty, level type, truck and
 * number. It writes defaults for any missing key. save writes back newly earned badges, star
 * totals, milestone unlock flags and a better score. Obstacles registered on the scene instance
 * restart together.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Levels : MonoBehaviour {
	
	/// <summary>
	/// 1-based number of the active level; getLevel and getLevelNext index the list from it.
	/// </summary>
	public static int currentLevel = 1;
	public static Level currentLevelObject = null;
	
	private GameObject currentLevelGO;
	private List<Obstacle> _obstacles = new List<Obstacle>();
	public enum Difficulty {NORMAL, KIDS, EXTREME, CRASH_SAFE, RACING, FREERIDE};
	public enum TruckTypes {TRUCK_1, TRUCK_2, TRUCK_3};
	public enum LevelTypes {NORMAL, RAIN, SNOW};
	public enum Mods {CAREER, FREERIDE};
	
	private static Difficulty _currentDifficulty = Difficulty.NORMAL;
	private static Mods _currentMod = Mods.CAREER;
	private static TruckTypes _currentTruck = TruckTypes.TRUCK_1;
	private static LevelTypes _currentLevelType = LevelTypes.NORMAL;
	private static List<Level> _currentLevels = new List<Level>();
	private static Levels _instance = null;
	private string levelResourcesPatch = "Levels/Level";
	private static int levelCheckCheckpoints = 0;
	private static SingleLevel[] dbLevels = new SingleLevel[0];
	
	public static SingleLevel[] getAllLevels(){
		return dbLevels;
	}
	
	public static List<Level> getLevels(){
		return _currentLevels;
	}
	
	public static Levels getInstance(){
		// Found lazily by the GameObject name "Levels" and cached. Returns null while no such
		// object exists.
		if(_instance == null){
			if(GameObject.Find("Levels")){
				_instance = GameObject.Find("Levels").GetComponent<Levels>();
			}
		}
		return _instance;
	}
	
	/// <summary>
	/// level must lie between 1 and the list count, or indexing the list throws.
	/// </summary>
	public static void setLevel(int level){
		currentLevel = level;
		currentLevelObject = _currentLevels[level-1];
	}
	
	public static Level getLevel() {	
		return _currentLevels[currentLevel-1];
	}
	
	public static Level getLevelNext() {	
		// Returns the entry after currentLevel, or null when currentLevel is the last; with 72
		// levels, currentLevel 72 gives null.
		if (currentLevel < _currentLevels.Count){
			return _currentLevels[currentLevel];
		} else {
			return null;
		}
	}	
	
	public static Level getLevel(int num) {	
		return _currentLevels[num-1];
	}
	
	public void updateLevelPosition(){
	}
	
	public void addObstalce(Obstacle ob){
		_obstacles.Add(ob);
	}
	
	public void restart(){
		foreach(Obstacle obstacle in _obstacles){
			obstacle.restart();
		}
		moveTruck();
	}
	
	private void moveTruck(){
	}
	
	public class Level {
		
		private bool unlocked = false;
		private bool speedBadge = false;
		private bool parkingBadge = false;
		private bool cleanBadge = false;
		private int highscore = 0;
		private int score = 0;
		private int number = 0;
		private int timeNeed = 120;
		public LevelTypes type = LevelTypes.NORMAL;
		public TruckTypes truckType = TruckTypes.TRUCK_1;
		private Difficulty difficulty = Difficulty.NORMAL;

		// CONSTRUCTOR
		//--------------------------------------------------
		public Level (int levelNum, LevelTypes leveltype, TruckTypes trucktype, Difficulty diff)
		{
			// Every key below starts with difficulty, level type and truck. For example, the badge
			// key for level 5 in NORMAL, RAIN, TRUCK_1 is NORMAL_RAIN_TRUCK_1_5.
			number = levelNum;
			type = leveltype;
			truckType = trucktype;
			difficulty = diff;
			
			// LEVEL BADGES
			if(PlayerPrefs.HasKey(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_"+levelNum)){
				string res = PlayerPrefs.GetString(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_"+levelNum);
				// The badge value is three characters of '0' or '1', for the speed, parking and
				// clean badges in that order. A stored value shorter than three characters throws
				// here.
				if (res[0]=='1'){
					speedBadge = true;
				}
				if (res[1]=='1'){
					parkingBadge = true;
				}
				if (res[2]=='1'){
					cleanBadge = true;
				}
				
			} else {
				// A new level starts with "000", so save can always read three characters.
				PlayerPrefs.SetString(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_"+levelNum, "000");
			}
			
			// UNLOCKS
			if(PlayerPrefs.HasKey(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_Unlock_"+number)){
				int result = PlayerPrefs.GetInt(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_Unlock_"+number);
				if (result == 0){
					unlocked = false;
				} else {
					unlocked = true;
				}
			} else {
				// With no stored flag, only level 1 starts unlocked. The default is written so
				// that later reads find the key.
				if(levelNum == 1){
					unlocked = true;
					PlayerPrefs.SetInt(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_Unlock_"+number, 1);
				} else {
					unlocked = false;
					PlayerPrefs.SetInt(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_Unlock_"+number, 0);
				}
			}
			
			// HIGHSCORE
			if(PlayerPrefs.HasKey(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_Score_"+number)){
				int result = PlayerPrefs.GetInt(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_Score_"+number);
				highscore = result;
			} else {
				// A missing best score is seeded as 0, leaving highscore at 0.
				PlayerPrefs.SetInt(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_Score_"+number, 0);
			}
			
		}
		
		// SAVE LEVEL
		//------------------------------------------------
		public bool save(){
			bool newBadgeAchieved = false;
			// Star total shared by all levels under one key. It goes up by one for each badge
			// earned for the first time.
			float starsALL = 0;
			if(PlayerPrefs.HasKey("truck_1stars")){
				starsALL = PlayerPrefs.GetFloat("truck_1stars");
			}
			string res = PlayerPrefs.GetString(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_"+number);
			// A badge character turns to '1' only when the flag is set and it was '0'. A stored
			// '1' is kept even if the flag is now false, so badges are never removed. Example:
			// stored "100" with the speed and clean flags set gives "101", one new star and a true
			// result.
			string res2 = string.Empty;
			// Save badges
			if (speedBadge && res[0]=='0'){
				res2 += "1";
				newBadgeAchieved = true;
				starsALL += 1;
			} else {
				res2 += res[0];
			}
			if (parkingBadge && res[1]=='0'){
				res2 += "1";
				newBadgeAchieved = true;
				starsALL += 1;
			} else {
				res2 += res[1];
			}
			if (cleanBadge && res[2]=='0'){
				res2 += "1";
				newBadgeAchieved = true;
				starsALL += 1;
			} else {
				res2 += res[2];
			}
			
			PlayerPrefs.SetFloat("truck_1stars", starsALL);
			Debug.Log("single star"+ starsALL);
			
			PlayerPrefs.SetString(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_"+number, res2);
			
			// The per-level marker key makes the three-star total grow at most once per level,
			// even when save runs again with "111".
			if(res2 == "111" && !PlayerPrefs.HasKey(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_"+number+"_3stars")){
				PlayerPrefs.SetInt(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_"+number+"_3stars",1);
				if(PlayerPrefs.HasKey("truck_3stars")){
					float new3stars = PlayerPrefs.GetFloat("truck_3stars");
					PlayerPrefs.SetFloat("truck_3stars", new3stars+=1);
				} else {
					PlayerPrefs.SetFloat("truck_3stars", 1);
				}
				TruckerAchievements.updateAchievements("stars");
			}
			
			
			// Milestone unlocks follow the static currentLevel, not this record's number, so they
			// depend on whichever level is active when save runs.
			switch(Levels.currentLevel){
				case 8:
					PlayerPrefs.SetInt("truck1_racing_unlocked", 1);
					break;
				case 16:
					PlayerPrefs.SetInt("truck_2_unlocked", 1);
					PlayerPrefs.SetInt("truck1_freeride_unlocked", 1);
					break;
				case 24:
					PlayerPrefs.SetInt("truck1_extreme_unlocked", 1);
					break;
				case 32:
					PlayerPrefs.SetInt("truck_2_racing_unlocked", 1);
					break;
				case 40:
					PlayerPrefs.SetInt("truck_3_unlocked", 1);
					PlayerPrefs.SetInt("truck2_freeride_unlocked", 1);
					break;
				case 48:
					PlayerPrefs.SetInt("truck_2_extreme_unlocked", 1);
					break;
				case 56:
					PlayerPrefs.SetInt("truck_3_racing_unlocked", 1);
					break;
				case 64:
					PlayerPrefs.SetInt("truck3_freeride_unlocked", 1);
					break;
				case 72:
					PlayerPrefs.SetInt("truck3_extreme_unlocked", 1);
					break;
			}
			// The overall score grows by the gain. Example: total 500, old best 120 and new score
			// 200 give 500 - 120 + 200 = 580. With no total stored, the new score starts it.
			if(highscore < score){
				PlayerPrefs.SetInt(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_Score_"+number, score);
				if(PlayerPrefs.HasKey("highscore")){
					int totalScore = PlayerPrefs.GetInt("highscore");
					totalScore -= highscore;
					totalScore += score;
					PlayerPrefs.SetInt("highscore", totalScore);
				}else{
					PlayerPrefs.SetInt("highscore", score);	
				}
				TruckerAchievements.updateAchievements("highscore");

				highscore = score;
			}
			return newBadgeAchieved;
		}
		
		public bool Unlocked{
			get{
				// Reads the stored flag, not the unlocked field. Only a stored 1 counts, and a
				// missing key means locked.
				if(PlayerPrefs.HasKey(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_Unlock_"+number)){
					if (PlayerPrefs.GetInt(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_Unlock_"+number) == 1){
						return true;
					}
					else {
						return false;
					}
				} else {
					return false;
				}
			}
			set{
				// The setter updates both the field and the stored flag.
				unlocked = value;
				if (value)
				{	
					PlayerPrefs.SetInt(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_Unlock_"+number, 1);
				}
				else
				{
					PlayerPrefs.SetInt(difficulty.ToString()+"_"+type.ToString()+"_"+truckType.ToString()+"_Unlock_"+number, 0);
				}
			}
		}
		
		public bool SpeedBadge{
			get{
				return speedBadge;
			}
			set{
				speedBadge = value;
			}
		}
		
		public bool ParkingBadge{
			get{
				return parkingBadge;
			}
			set{
				parkingBadge = value;
			}
		}
		public bool CleanBadge{
			get{
				return cleanBadge;
			}
			set{
				cleanBadge = value;
			}
		}
		
		// Score
		public int HighScore{
			get{
				return highscore;
			}
			set{
				highscore = value;
			}
		}		
		
		
		public int Score{
			get{
				return score;
			}
			set{
				score = value;
			}
		}

		public int Number{
			get{
				return number;
			}
			set{
				number = value;
			}
		}		
	
		public int TimeNeed{
			get{
				// KIDS difficulty doubles the allowed time, so 120 becomes 240.
				if (difficulty == Difficulty.KIDS){
					return timeNeed * 2;
				}
				return timeNeed;
			}
			set{
				timeNeed = value;
			}
		}		
	
		public LevelTypes Type{
			get{
				return type;
			}
			set{
				type = value;
			}
		}		
	}
	
	public void unlockLevel(){
		// currentLevel must be below the list count, since getLevel(currentLevel + 1) reads index
		// currentLevel.
		Level level = getLevel(currentLevel+1);
		level.Unlocked = true;
	}	
	public void unlockLevel(int num){
		Level level = getLevel(num);
		level.Unlocked = true;
	}
	public static void unlockLevelHack(int num){
		Level level = getLevel(num);
		level.Unlocked = true;
	}
	
	public static int getCheckpointsNumber(){
		return levelCheckCheckpoints;
	}

}
