/*
 * A page dot. A click springs the panel to this dot's x value, sets every sprite under the parent
 * to inactive, and then sets this dot active.
 */
using UnityEngine;

public class UIPagePagination : MonoBehaviour {

	public GameObject springPanel;
	public float value;
	public Sprite active;
	public Sprite inactive;
	
	private void OnClick(){
		SpringPanel tween = SpringPanel.Begin(springPanel,  new Vector3(value, 0, 0), 6.0f);
		UI2DSprite[] sprites = transform.parent.GetComponentsInChildren<UI2DSprite>();
		foreach(UI2DSprite s in sprites){
			s.sprite2D = inactive;
		}
		if(gameObject.GetComponent<UI2DSprite>() != null){
			gameObject.GetComponent<UI2DSprite>().sprite2D = active;
		}	
	}
}
