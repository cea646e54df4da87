using UnityEngine;

/// <summary>
/// Announces an achievement through the game UI when one is there.
/// </summary>
public class TruckerAchievements {

	public static void updateAchievements(string type){
		Debug.Log("Achievement: " + type);
		if(GameUIController.getInstance() != null){
			GameUIController.getInstance().ShowUnlocked(type);
		}
	}
}
