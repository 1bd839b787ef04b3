/*
 * Passes this GameObject's Camera and its bound values to CameraController, but only while the
 * controller has no camera yet.
 */
using UnityEngine;

public class CameraHandler : MonoBehaviour 
{
	public float leftBound;
	public float rightBound;
	
	Camera cam;
	
	void Start() 
	{
		cam = gameObject.GetComponent<Camera>();
		
		if( cam != null && CameraController.Instance.cam == null) 
		{
			CameraController.Instance.SetBounds(leftBound, rightBound);
			CameraController.Instance.cam = cam;
		}
	}
}
