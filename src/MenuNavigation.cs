/*
 * Moves a highlight over a set of buttons with the arrow keys or two input axes, and exposes the
 * chosen index as buttonPosition. Each frame, while canUse is set and buttons and both axis names
 * are present, it reads both axes and snaps the highlight to the current button. It steps once per
 * push past 0.9, and DelayButtonChange blocks repeats until the stick is released. Direction picks
 * which arrow keys count, and wrap decides whether stepping past an end clamps or jumps to the
 * other end.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("UI/MenuNavigation")]
public class MenuNavigation : MonoBehaviour
{
	public NavDirection direction;
    public NavWrap wrap;
	public Transform[] buttons;
	public Transform buttonHighlight;
	
	public string leftStickAxis;
	public string dpadAxis;
	
	public bool removeLastButton;
	
	private int btnPosition;
	
	private bool startedButton;
	
	private float LS;
	private float DP;
	
	public bool canUse = true;

    public enum NavDirection
    {
		Vertical,
		Horizontal
	}
	
    public enum NavWrap
    {
		None,
		Wrap
	}

    public int buttonPosition
    {
        get { return btnPosition; }
    }
	
	void Start() 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(!canUse) return;
		
		if(buttons.Length == 0
			|| leftStickAxis == string.Empty 
			|| dpadAxis == string.Empty) return;
		
		LS = Input.GetAxis(leftStickAxis);
		DP = Input.GetAxis(dpadAxis);
		
		MoveHightlight(buttonHighlight, buttons[btnPosition]);		
		
		// A positive axis value moves toward index 0, the same as Up or Left, because
		// UpdatePosition(true) decrements.
		if( LS >= .9f || DP >=0.9f )
		{
			// Returning here also skips the arrow-key checks below for this frame.
			if(startedButton) return;
			StartCoroutine( DelayButtonChange (true) );
		}
		if( LS <= -.9f|| DP <= -0.9f )
		{
			if(startedButton) return;
			StartCoroutine( DelayButtonChange (false) );
		}

		
		
		switch(direction)
		{
			case NavDirection.Vertical:
				if(Input.GetKeyDown(KeyCode.UpArrow))
				{
					UpdatePosition(true);
				}
				
				if(Input.GetKeyDown(KeyCode.DownArrow))
				{
					UpdatePosition(false);
				}
				break;

			case NavDirection.Horizontal:
				if(Input.GetKeyDown(KeyCode.LeftArrow))
				{
					UpdatePosition(true);
				}
				
				if(Input.GetKeyDown(KeyCode.RightArrow))
				{
					UpdatePosition(false);
				}
				break;
		}
		
	}
	
	public void MoveHightlight(Transform highlight, Transform button)
	{
		if(highlight != null && button != null)
		{
			highlight.position = button.position;
		}	
	}
	
	/// <summary>
	/// Moves once, then keeps startedButton set until the axis is released, checked every 0.1 s.
	/// </summary>
	public IEnumerator DelayButtonChange(bool increase)
	{
		startedButton = true;
		
		if(increase)
		{
			UpdatePosition(increase);
				
			while( LS >= .9f || DP >= .9f)
			{
				yield return new WaitForSeconds(.1f);
			}
			startedButton = false;
		}
		else
		{
			UpdatePosition(increase);
				
			while( LS <= -.9f || DP <= -.9f)
			{
				yield return new WaitForSeconds(.1f);
			}
			startedButton = false;
		}
	}
	
	/// <summary>
	/// Example with three buttons: from 0, increase gives -1, which Wrap turns into Max() = 2 and
	/// None turns back into 0.
	/// </summary>
	void UpdatePosition(bool increase)
	{
		if(increase)
		{
		    btnPosition--;
		    if(btnPosition < 0)
		    {
				switch(wrap)
				{
					case NavWrap.None:
						btnPosition = 0;
						break;
					case NavWrap.Wrap:
		               	btnPosition = Max();
						break;
				}
			}
		}
		else
		{
		    btnPosition++;
		    if(btnPosition > Max()) 
		    {
                switch(wrap)
				{
					case NavWrap.None:
		               	btnPosition = Max();
						break;
					case NavWrap.Wrap:
						btnPosition = 0;
						break;
				}
			}
		}
	}
	
	public int Max()
	{
		return (buttons.Length - 1);
	}	
	
	public void Reset()
	{
		btnPosition = 0;
	}
}
