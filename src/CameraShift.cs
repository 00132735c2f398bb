/*
 * Shifts the camera's vanishing point by replacing its projection matrix once at Start with an
 * off-centre frustum. The frustum keeps the camera's own size and clip planes.
 */
using UnityEngine;

public class CameraShift : MonoBehaviour {
	public float xDisplacement = -16;
	public float yDisplacement = -32;

	void Start () {
		SetVanishingPoint (transform.GetComponent<Camera> (), new Vector2 (xDisplacement, yDisplacement));
	}

	// http://forum.unity3d.com/threads/shifting-camera-to-move-horizon.3392/
	private void SetVanishingPoint(Camera cam, Vector2 perspectiveOffset) {
		// Recovers the near-plane window size from the current matrix, because m[1,1] =
		// 2·near/height and m[0,0] = 2·near/width.
		Matrix4x4 m = cam.projectionMatrix;
		
		float frustumHeight = 2.0f * cam.nearClipPlane / m[1,1];
		float frustumWidth = 2.0f * cam.nearClipPlane / m[0,0];
		
		// The offset is subtracted from both edges of each axis, so the window slides by exactly
		// the offset while its width and height stay the same.
		float left = - frustumWidth / 2 - perspectiveOffset.x;
		float right = left + frustumWidth;
		float bottom = - frustumHeight / 2 - perspectiveOffset.y;
		float top = bottom + frustumHeight;
		cam.projectionMatrix = PerspectiveOffCenter (left, right, bottom, top, cam.nearClipPlane, cam.farClipPlane);
	} // end

	private Matrix4x4 PerspectiveOffCenter(float left,  float right,  float bottom,  float top,  float near,  float far) {
		// A standard off-centre perspective matrix. The a and b terms are zero for a centred
		// window and become non-zero when left ≠ -right or bottom ≠ -top, which is what moves the
		// vanishing point.
		float x = 2.0F * near / (right - left); 
		float y = 2.0F * near / (top - bottom);
		float a = (right + left) / (right - left);
		float b = (top + bottom) / (top - bottom);
		float c = -(far + near) / (far - near);
		float d = -(2.0F * far * near) / (far - near);
		float e = -1.0F;
		Matrix4x4 m = new Matrix4x4 (); 
		m [0, 0] = x;
		m [0, 1] = 0;
		m [0, 2] = a;
		m [0, 3] = 0;
		m [1, 0] = 0;
		m [1, 1] = y;
		m [1, 2] = b;
		m [1, 3] = 0;
		m [2, 0] = 0;
		m [2, 1] = 0;
		m [2, 2] = c;
		m [2, 3] = d;
		m [3, 0] = 0;
		m [3, 1] = 0;
		m [3, 2] = e;
		m [3, 3] = 0; return m;
	} // end
}
