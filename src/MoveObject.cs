/*
 * Player controller that reads one axis for horizontal movement and another for size. It uses LS_X
 * and RS_Y with a controller, or Horizontal and Vertical otherwise, and ignores input inside ±0.2.
 * Each physics step it asks CameraController to follow it. Trigger colliders tagged Fan and Spring
 * push it up, and LevelEnd ends the level.
 */
using UnityEngine;

public class MoveObject : MonoBehaviour 
{
	public float xPos;
    private float LS_X;
    private float RS_Y;
   
    private string xAxis;
    private string yAxis;

    public float scale = 5f;
   
    void Start()
    {
		if(GameManager.Instance.IsControllerConnected)
        {
            xAxis = "LS_X";
            yAxis = "RS_Y";
        }
        else
        {
            xAxis = "Horizontal";
            yAxis = "Vertical";
        }
		
		// Needs LevelController.Awake to have registered the level first; otherwise
		// levelController is null here.
		GameManager.Instance.levelController.player = this.gameObject;
    }
   
    // Update is called once per frame
    void Update () 
    {
        LS_X = Input.GetAxis(xAxis);
        RS_Y = Input.GetAxis(yAxis);
           
        CheckMovement();
        CheckScale();
    }
	
	void FixedUpdate()
	{
		CameraController.Instance.Follow(this.gameObject.transform);
	}
   
    void CheckMovement()
    {
        //X
        if(LS_X < .2f && LS_X > -.2f)
        {
            this.rigidbody.velocity = new Vector3(0, this.rigidbody.velocity.y, 0);
            return;
        }
           
        // Full deflection gives speed 20; y velocity is kept, so gravity, fans and springs still act.
        xPos = LS_X * 20;
        this.rigidbody.velocity = new Vector3(xPos, this.rigidbody.velocity.y, 0);
    }
   
    void CheckScale()
    {
        if(RS_Y < .2f && RS_Y > -.2f)
        {
            return;   
        }
           
        // Clamps before applying, so the size stays within 2.5 to 15.
        scale += RS_Y * 0.1f;
            
        if(scale >= 15)
        {
            scale = 15;
        }
        if(scale <= 2.5f)
        {
            scale = 2.5f;
        }
        
        Vector3 size = new Vector3(scale, scale, scale);
        this.gameObject.transform.localScale = size;
    }
	
	void OnTriggerStay(Collider hit) 
	{
		if(hit.tag == "Fan")
		{
			// This force is applied every physics step while inside the fan, unlike the spring's
			// single push on entry.
			rigidbody.AddForce(Vector3.up * 2000f, ForceMode.Force);
		}
	}
	
	void OnTriggerEnter(Collider hit) 
	{
		if(hit.tag == "Spring")
		{
			rigidbody.AddForce(Vector3.up * 20000f, ForceMode.Force);
		}
		
		if(hit.tag == "LevelEnd")
		{
			GameManager.Instance.levelController.NextLevel();
		}
	}
}
