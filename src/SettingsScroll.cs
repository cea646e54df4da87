/*
 * Binds a scroll bar to the music volume, the sound volume or the control sensitivity. Start loads
 * the stored value into the bar size and hooks the end of a drag to OnChange. Up, down, the end of
 * a drag, and save all write the bar size back to the matching store.
 */
using UnityEngine;

public class SettingsScroll : MonoBehaviour {
	public enum ScrollType{
		MUSIC,
		SOUND,
		SENSIVITY
	}
	public UI2DSprite foreground;
	public ScrollType type;
	protected UIScrollBar scroll;
	public float stepValue = .01f;
	
	public virtual void Start () {
		scroll = gameObject.GetComponent<UIScrollBar>();
		
		// Appends to the existing delegate, so any handlers already set on the scroll bar still
		// run.
		scroll.onDragFinished = (scroll.onDragFinished + OnChange);
		
		switch(type){
		case ScrollType.MUSIC:
			scroll.barSize = SoundManager.getInstance().GetMusicValue();
			break;
		case ScrollType.SOUND:
			scroll.barSize = SoundManager.getInstance().GetSoundValue();
			break;
		case ScrollType.SENSIVITY:
			scroll.barSize = Controllers.getSensitivity();
			break;
		}
	}

	
	public void OnChange(){
		updateValues();
	}

	public void up(){
		// Each step saves at once. The guard stops stepping up once the size reaches 1 and
		// stepping down once it reaches 0.
		if(scroll.barSize < 1){
			scroll.barSize += stepValue;
			OnChange();
		}	
	}
	public void down(){
		if(scroll.barSize > 0){
			scroll.barSize -= stepValue;
			OnChange();
		}	
	}
	
	public void save(){
		updateValues();
	}

	private void updateValues(){
		switch(type){
		case ScrollType.MUSIC:
			SoundManager.getInstance().SetMusicValue(scroll.barSize);
			break;
		case ScrollType.SOUND:
			SoundManager.getInstance().SetSoundValue(scroll.barSize);
			break;
		case ScrollType.SENSIVITY:
			Controllers.setSensitivity(scroll.barSize);
			break;
		}
	}
	
}
