using UnityEngine;

/// <summary>
/// An item of the store. An empty inappKey is a free item.
/// </summary>
public class Inapp : ScriptableObject
{
	public string inappKey = string.Empty;
	public Inapp[] unlockOther = new Inapp[0];
	public Inapp parent;
	
	/// <summary>
	/// Unlocked with its parent, when free, or once its key is stored. Setting true stores the key
	/// of this item and of every item in unlockOther; setting false changes nothing.
	/// </summary>
	public bool unlocked {
		get {
			if (parent != null && parent.unlocked) {
				return true;
			}
			if (inappKey == string.Empty) {
				return true;
			}
			return PlayerPrefs.HasKey(inappKey);
		}
		set {
			if (value) {
				foreach (Inapp i in unlockOther) {
					PlayerPrefs.SetInt(i.inappKey, 1);
				}
				PlayerPrefs.SetInt(inappKey, 1);
				PlayerPrefs.Save();
			}
		}
	}
}
