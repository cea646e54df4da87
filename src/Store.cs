/*
 * Holds the in-app items and finds them by key.
 */
using UnityEngine;

public class Store : ScriptableObject
{
	public string google_key;
	public Inapp[] inapps;
	
	public Inapp getInapp(string key) {
		foreach (Inapp inapp in inapps) {
			if (inapp.inappKey == key) {
				return inapp;
			}
		}
		
		return null;
	}
	
	public string[] getKeys() {
		string[] keys = new string[inapps.Length];
		int i = 0;
		foreach (Inapp inapp in inapps) {
			// Items with an empty key are skipped, so the last entries of the array stay null.
			if (inapp.inappKey == string.Empty) {
				continue;
			}
			keys[i] = inapp.inappKey;
			i++;
		}
		return keys;
	}
}
