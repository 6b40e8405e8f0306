/*
 * Aligns this object's forward with the assigned or main camera's view direction, once on wake and
 * then after each frame's updates.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour
{
	public bool UpAxis;
	public Camera Camera;

	Transform mTransform;
	void Awake()
	{
		mTransform = this.transform;
		this.LateUpdate();
	}

	void LateUpdate()
	{
		Camera camera = !this.Camera ? Camera.main : this.Camera;

		if(camera && camera.enabled)
		{

			Vector3 forward = camera.transform.forward;
			if(this.UpAxis)
			{
				// Dropping the vertical part keeps the object upright, turning only about the
				// vertical axis.
				forward.y = 0.0f;
			}
		
			mTransform.forward = forward;
		}
	}
}
