// Stand-in for the push-notification plug-in (PushNotificationsAndroid): no push service; the
// component logs its start.
using UnityEngine;

public class PushNotificationsAndroid : MonoBehaviour
{
	void Start() { Debug.Log("Push notifications: started (no push service here)"); }
}
