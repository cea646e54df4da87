/*
 * Hands out one shared instance, created on the first getInstance call and reused afterwards.
 */
using UnityEngine;

public class GCSystem {

	static GCSystem _instance = null;

	private string levelName = "black";

	public GCSystem(){

	}

	public static GCSystem getInstance(){
		if (_instance == null){
			_instance = new GCSystem();
		}
		return _instance;
	}

}
