/*
 * Fits this camera's viewport to the screen area between two world-space markers as seen by
 * sourceCamera, and scales orthographicSize by that area's height; Start sets mCam and the
 * fallback camera.
 */
using UnityEngine;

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
        mCam = GetComponent<Camera>();
        if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // On a 1000x1000 screen, tl (100,500) and br (300,200) give rect (0.1, 0.2, 0.2, 0.3),
            // so size is 0.3 times fullSize.
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
