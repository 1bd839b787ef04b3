using UnityEngine;

public class MenuSpin : MonoBehaviour {
	
	public Vector3 spin;
	public float speed = 10f;
	
	// Update is called once per frame
	void Update () {
		Vector3 s = gameObject.transform.localEulerAngles;
		// Smoothed frame time keeps turning even; spin (0,1,0), speed 10 gives 10°/s.
		s += spin * (Time.smoothDeltaTime * speed);
		gameObject.transform.localEulerAngles = s;
	}
}
