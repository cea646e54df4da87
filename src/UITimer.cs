using UnityEngine;

/// <summary>
/// The level's countdown: the limit is the level's targetTime, the extra is what penalties and
/// bonuses add or take; at zero the game is lost on time.
/// </summary>
public class UITimer : MonoBehaviour {

	public UILabel label;
	private float limit = 0;
	private float additional = 0;
	private bool running = false;

	public void initTimer(){
		limit = ScreenController.getInstance().currentLevel.targetTime;
		additional = 0;
		running = false;
		label.text = MGTools.floatToTime(limit);
	}

	public void startTimer(){
		running = true;
	}

	public void pauseTimer(){
		running = false;
	}

	public void addTime(float t){
		additional += t;
	}

	public void removeTime(float t){
		additional -= t;
	}

	public float getTime(){
		return limit;
	}

	public float getAdditionalTime(){
		return additional;
	}

	void Update(){
		if(running){
			float left = limit + additional - GameController.getInstance().timer;
			if(left <= 0){
				left = 0;
				running = false;
				GameController.getInstance().changeStatus(GameController.status.LOST_TIME_ELAPSED);
			}
			label.text = MGTools.floatToTime(left);
		}
	}
}
