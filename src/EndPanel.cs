/*
 * Fills the end-of-level panel each time it is enabled, reading the level, mode and truck from
 * ScreenController and the elapsed time from GameController. On a win it unlocks the next level,
 * or at the end of a mode the next mode and truck. It then counts the stars still shown, computes
 * a score, and keeps the best score and star count on the level. On a loss it shows the skip
 * button and a score of 0. Ads are requested only while no "access" key exists in PlayerPrefs.
 */
using UnityEngine;

public class EndPanel : MonoBehaviour {

    public GameObject nextButton;
    public GameObject skipButton;

    public GameObject lostBackground;
    public GameObject winBackground;

    public GameObject highscore;

    public UILabel vehicleName;
    public UILabel time;
    public UILabel score;
    public GameObject[] stars;

    public UI2DSprite[] activeStars;

	/// <summary>
	/// The panel is reused between attempts, so optional elements are hidden before the result
	/// decides which ones to show.
	/// </summary>
	void OnEnable () {
        foreach(GameObject s in stars){
            NGUITools.SetActive(s, false);
        }

        NGUITools.SetActive(nextButton, false);
        NGUITools.SetActive(skipButton, false);
        NGUITools.SetActive(highscore, false);

        SingleLevel level = ScreenController.getInstance().currentLevel;
        SingleMode mode = ScreenController.getInstance().currentMode;
        SingleTruck truck = ScreenController.getInstance().currentTruck;

        float time_spent = GameController.getInstance().timer;

        time.text = MGTools.floatToTime(time_spent);
        vehicleName.text = truck.vehicleName;

        if(GameController.getInstance().getStatus() == GameController.status.WON){
            NGUITools.SetActive(lostBackground, false);
            NGUITools.SetActive(winBackground, true);


            if(ScreenController.getInstance().currentMode != null){
                // Stored on GameController so that its nextLevel method can load this level when
                // the next button is used.
                SingleLevel nextLevel = mode.getNextLevel();
                if(nextLevel != null){
                    nextLevel.unlocked = true;
                    GameController.getInstance().nextLevelObject = nextLevel;
                    NGUITools.SetActive(nextButton, true);
                } else {
                    if(mode.nextMode != null){
                        mode.nextMode.unlocked = true;
                    }

                    if(mode.nextTruck != null){
                        mode.nextTruck.inapp.unlocked = true;
                    }
                }
            }
            int total = 0;
            // Only the first three entries are checked. A star counts if its sprite is still
            // enabled at the moment the panel opens.
            for(int i = 0; i < 3; i++){
                if(activeStars[i].enabled){
                    NGUITools.SetActive(stars[i], true);
                    total++;
                }
            }


            float game_time = GameUIController.getInstance().uiTimer.getTime() + GameUIController.getInstance().uiTimer.getAdditionalTime();
            // The score is the remaining time in milliseconds. For example, a 60 s limit plus 5 s
            // of additional time with 40.2 s spent gives (65 - 40.2) * 1000 = 24800.
            int score_calculated = (int)((game_time - time_spent)*1000);
            score.text = score_calculated.ToString();


            if(level.score < score_calculated){
                level.score = score_calculated;
                NGUITools.SetActive(highscore, true);
            }

            if(level.stars < total){
                // The truck_3stars counter is stored as a float and goes up only the first time a
                // level reaches three stars, since level.stars was below 3 before.
                if(total == 3 && level.stars < 3){
                    if (PlayerPrefs.HasKey("truck_3stars"))  {
                    float total3 = PlayerPrefs.GetFloat("truck_3stars");
                            PlayerPrefs.SetFloat("truck_3stars", total3+1);
                    } else {
                        PlayerPrefs.SetFloat("truck_3stars", 1);
                    }
                }
                level.stars = total;
            }

            if(!PlayerPrefs.HasKey("access")) MGAdsManager.getInstance().ShowAd("menu");
            if(!PlayerPrefs.HasKey("access")) MGAdsManager.getInstance().ShowAd("gamewin");
            
        } else {
            if(!PlayerPrefs.HasKey("access")) MGAdsManager.getInstance().ShowAd("gamelost");


            NGUITools.SetActive(skipButton, true);
            NGUITools.SetActive(lostBackground, true);
            NGUITools.SetActive(winBackground, false);
            score.text = "0";
        }
    }




}
