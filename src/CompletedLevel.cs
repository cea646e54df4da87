/*
 * On each enable, sets the attached label to prefix, current level position and postfix.
 */
using UnityEngine;

public class CompletedLevel : MonoBehaviour {
	public string prefix = string.Empty;
	public string postfix = string.Empty;
	
	void OnEnable()
	{
		this.gameObject.GetComponent<UILabel>().text = this.prefix + ScreenController.getInstance().currentLevel.position + this.postfix;
	}
}
