using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it always show the specified target.
/// The use is simple: attach this script to a camera, then drag another camera to the
/// source camera slot. This script will then use that camera to render the scene and
/// project it in the local camera.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Source (3D) camera used to render the scene.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Optional top-left anchor transform.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Optional bottom right anchor transform.
	/// </summary>

	public Transform bottomRight;

	/// <summary>
	/// Full size of the view.
	/// </summary>

	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;

		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Viewport rect in 0..1 screen units: x from the top-left anchor, y from the
			// bottom-right, because screen y grows upward. Anchors at (100,500) and (300,200) on a
			// 1000x1000 screen give (0.1, 0.2, 0.2, 0.3).
			Rect rect = new Rect(v0.x / Screen.width, v1.y / Screen.height, (v1.x - v0.x) / Screen.width, (v0.y - v1.y) / Screen.height);
			// The ortho size follows the rect height, so a height of 0.3 gives 0.3 * fullSize.
			float fs = fullSize * rect.height;

			// Values are assigned only when they change, so the camera is not reset every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != fs) mCam.orthographicSize = fs;
		}
	}
}
