/*
 * On click, asks the main menu to switch to the help screen.
 */
using UnityEngine;

public class ShowHelp : MonoBehaviour {

	private void OnClick(){
		Menu.getInstance().ShowHelp();
	}
}
