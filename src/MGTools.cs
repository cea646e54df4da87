/*
 * Static helpers: one formats a number of seconds as a clock string, and one shuffles a list in
 * place using a single shared random generator.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MGTools : MonoBehaviour {

	/// <summary>
	/// Hours are always "00". The time is rounded to whole seconds first, so 125.3 gives "00:02:05"
	/// and 59.7 gives "00:01:00".
	/// </summary>
	public static string floatToTime( float time ){
		time = Mathf.Round(time);
		string sec = string.Empty;
		string min = string.Empty;
		// Minutes are not capped at 59. For example, 3700 gives 40 seconds and (3700-40)/60 = 61
		// minutes, so the result is "00:61:40".
		int seconds = (int)Mathf.Round(time %60);
		int minutes = (int)Mathf.Round((time-seconds)/60);
		if (seconds <= 9) sec = "0"+seconds.ToString(); else sec = seconds.ToString();
		if (minutes <= 9) min = "0"+minutes.ToString(); else min = minutes.ToString();
		return "00:"+min+":"+sec;
	}
	
	static System.Random rng = new System.Random();

	/// <summary>
	/// Fisher–Yates shuffle: each step swaps position n with a random k in 0..n. It mutates the
	/// list passed in and returns that same list.
	/// </summary>
	public static List<T> Shuffle<T> (List<T> list){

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
