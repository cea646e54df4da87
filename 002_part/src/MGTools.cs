using UnityEngine;
using System;
using System.Collections.Generic;

public class MGTools : MonoBehaviour {

	/// <summary>
	/// Hours are always "00". For example, 125.3 gives seconds round(5.3)=5 and minutes
	/// round(120.3/60)=2, so "00:02:05".
	/// </summary>
	public static string floatToTime( float time ){
		string sec = string.Empty;
		string min = string.Empty;
		int seconds = (int)Mathf.Round(time %60);
		int minutes = (int)Mathf.Round((time-seconds)/60);
		if (seconds <= 9) sec = "0"+seconds.ToString(); else sec = seconds.ToString();
		if (minutes <= 9) min = "0"+minutes.ToString(); else min = minutes.ToString();
		return "00:"+min+":"+sec;
	}
	
	/// <summary>
	/// In-place Fisher–Yates shuffle that returns the same list. Empty and one-item lists come back
	/// unchanged.
	/// </summary>
	public static List<T> Shuffle<T> (List<T> list){

		System.Random rng = new System.Random();

        int n = list.Count;
        while (n > 1){
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
        return list;
    }
}
