// Stand-in for the Facebook sign-in plug-in (FacebookManager): no sign-in service; Init is logged.
using UnityEngine;

public static class FacebookManager
{
	public static void Init() { Debug.Log("Facebook: init (no sign-in service here)"); }
}
