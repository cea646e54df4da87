/*
 * Hides its sprite once the remaining time falls below hideTime and re-enables it on each level
 * reset, so the sprites still enabled when EndPanel counts them make up the awarded stars.
 */
using UnityEngine;

public class GameStar : MonoBehaviour {
    public int hideTime = 0;

	void OnEnable () {
        GameController.OnResetLevel += new GameController.ResetLevel (OnRestartLevel);
	}
	
	void OnDisable () {
        GameController.OnResetLevel -= new GameController.ResetLevel (OnRestartLevel);
	}

	void OnRestartLevel () {
        gameObject.GetComponent<UI2DSprite>().enabled = true;
	}

	// Update is called once per frame
	void Update () {
        float time = GameController.getInstance().timer;
        float uitime = GameUIController.getInstance().uiTimer.getTime() + GameUIController.getInstance().uiTimer.getAdditionalTime();
		// The remaining time is the UI limit plus additional time minus elapsed time. For example,
		// 60 - 45 = 15 is below a hideTime of 20, so the star hides, and it shows again if added
		// time raises the remainder.
		if(uitime - time < hideTime){
            gameObject.GetComponent<UI2DSprite>().enabled = false;
        } else {
            gameObject.GetComponent<UI2DSprite>().enabled = true;
        }
	}
}
