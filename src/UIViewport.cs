using UnityEngine;

/// <summary>
/// Panel doesn't do everything you might expect it would.
/// Specifically it doesn't create a camera to render itself into a Render Texture.
/// It can, however, change its depth, alter its rectangle, and provide relative transforms.
/// 
/// The purpose of this class is to allow panels to clip content that lies outside of the panel's bounds.
/// It restricts the portion of the screen where the UI can be drawn.
/// 
/// The usage of the class is straightforward. Simply set the source and target camera. The target is the
/// camera used to draw the UI, and the source is simply a reference that's used to know where on the screen
/// the UI should be clipped. The source provides a viewport rectangle, which is then set to the target camera.
/// 
/// If the source rectangle changes, it updates the target camera's viewport rectangle. This class also
/// assumes that the target camera has its position centered at the origin.
/// 
/// The class was written with a simple idea in mind: you may not always have a camera that maps 1:1 to
/// 2D pixels on the screen, and even if you do, scaling is likely to occurr at some point.
/// The UI is always set up in pixels, which generally maps to the screen. This only helps if the sizes
/// of the UI and the source camera viewport change.
/// 
/// In such case you should position the topLeft and bottomRight anchors such that they perfectly
/// mimic what you want the UI to look like. You should not use a panel if the transforms are going to change.
/// You should also avoid chaning the source viewport rectangle if the size of the UI changes.
/// If the source camera's viewport rectangle changes size while the UI stays the same size, there will be
/// a noticeable difference as the content clipped by the viewport will change.
/// 
/// It's up to you to decide what you want to happen with the UI for your specific resolution, but don't count
/// on ViewportCamera doing everything for you magically.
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
		// RequireComponent guarantees that a Camera is on this object.
		mCam = camera;

		// Falls back to the main camera when no source camera is assigned.
		if (sourceCamera == null)	sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		// Both anchors are required; with either one unset, the camera keeps its last rect and
		// size.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Builds a normalized viewport: x from topLeft, y from bottomRight, since screen y
			// grows upward. On a 1000x500 screen with tl at (100,400) and br at (600,100), the
			// rect is (0.1, 0.2, 0.5, 0.6).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			// Scaling by the viewport's height fraction keeps world units per pixel equal to a
			// full-screen camera of size fullSize. With fullSize 1 and height 0.6, the size is
			// 0.6.
			float height = fullSize * rect.height;
			
			// If the rectangles don't match, update them
			if (rect != mCam.rect) mCam.rect = rect;
			// Values are compared first, so the camera is written only when something actually
			// changed.
			if (mCam.orthographicSize != height) mCam.orthographicSize = height;
		}
	}
}
