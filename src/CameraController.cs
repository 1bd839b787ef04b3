/*
 * Singleton that keeps a camera on a followed transform's x while that transform is between two
 * bounds. Instance finds the object named _CameraController or instantiates the CameraController
 * prefab from Resources, and Awake also stores itself. CameraHandler supplies the camera and the
 * bounds, and a bound of exactly zero counts as unset and disables everything. MoveObject calls
 * Follow every physics step, and Update applies the position while following is set.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	private static CameraController mInstance;
	
	public Camera cam;
	public float leftBound;
	public float rightBound;
	
	private Transform start;
	private Transform end;
	
	private Vector3 endPosition;
 	private Vector3 startPosition;
	
	private bool following;
 
	public static CameraController Instance
	{
	  get
	  {
			if (mInstance == null)
			{
		  	GameObject obj = GameObject.Find("_CameraController");
		  
		  	if (obj == null)
		  	{
			  	GameObject go = Instantiate(Resources.Load("Prefabs/CameraController")) as GameObject;
			  	go.name = "_CameraController";
			  	mInstance = go.GetComponent<CameraController>();
		  	}
		  	else
		  	{
			  	mInstance = obj.GetComponent<CameraController>();
		  	}
			}
	 		return mInstance;
	 	 }
	}
	
	public void Awake()
	{
		mInstance = this;
	}
	
	void Update()
	{	
		if( cam == null || leftBound == 0 || rightBound == 0) return;
		
		if(following)
		{
			// Both stored points carry the target's x and the camera's own y and z, so the
			// camera's x is set to the target's x.
			cam.transform.localPosition = Vector3.Lerp(startPosition, endPosition, Time.smoothDeltaTime * 1.5f);
		}
	}
	
	public void Follow(Transform t)
	{
		if( t == null || cam == null || leftBound == 0 || rightBound == 0) return;
		
		startPosition = 
			new Vector3(
				t.localPosition.x, 
				cam.transform.localPosition.y, 
				cam.transform.localPosition.z
			);
		
		endPosition = 
			new Vector3(
				t.localPosition.x, 
				cam.transform.localPosition.y, 
				cam.transform.localPosition.z
			);
		
		
		// At or past either bound, following stops and the camera stays where it was. For example,
		// with bounds -10 and 50, a target at x 60 leaves the camera still.
		if(t.localPosition.x >= rightBound)
		{
			following = false;
		}	
		else if(t.localPosition.x <= leftBound)
		{
			following = false;
		}
		else if(t.localPosition.x >= leftBound)
		{
			if(t.localPosition.x <= rightBound)
			{
				following = true;
			}
		}
	}
	
	public void StopFollow()
	{
		following = false;
	}
	
	public void SetBounds(float left, float right)
	{
		leftBound = left;
		rightBound = right;
	}
}
