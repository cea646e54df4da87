using UnityEngine;

/// <summary>
/// Attaching this script to an orthographic camera will make it clamp to the specified area.
/// The main reason for doing this is to be able to attach the camera to a panel with scrolling
/// or draggable content. The camera's viewport rectangle will be adjusted to reflect the
/// currently visible area. Per-pixel perfect clipping will be needed to complement it if the
/// content is meant to go beyond the bounds of the panel.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Corners in screen pixels; y grows upward, so bottomRight gives the bottom edge of
			// the normalized rect below.
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
			    (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// The ortho size follows the visible height fraction, e.g. fullSize 1 on a rect half
			// the screen tall gives 0.5.
			float ratio = fullSize * rect.height;
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != ratio) mCam.orthographicSize = ratio;
		}
	}
}
