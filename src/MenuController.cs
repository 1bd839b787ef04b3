/*
 * Runs the main menu. Start registers with GameManager, hides the A/B prompts and sets the logo
 * alpha to zero, then calls IntroFinished at once. IntroFinished enables navigation, shows the
 * prompts with a controller, brings in Main_Panel and plays a sound. A logo fade, gated by
 * canChangeAlpha which AlphaFade sets, rises, holds, falls and then calls IntroFinished again.
 * Return or joystick button 0 on Main_Panel opens Play or Credits by MenuNavigation's position.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("UI/MenuController")]
public class MenuController : MonoBehaviour
{
	public MenuNavigation nav;
	public UIPanelManager panelManager;
	
	public Sprite logo;
	public SpriteText logoText;

	public GameObject aButton;
	public GameObject bButton;
	
	public MenuScale loading;
	
	private Color logoColour;
	private Color logoTextColour;
	
	private float alpha = 0;
	
	bool canChangeAlpha;
	bool increaseAlpha = true;
	bool waiting = true;
	
	void Awake()
	{
		// Runs both singletons' Awake so their instances exist before Start. canQuit is cleared so
		// Escape does nothing on the menu.
		GameManager.Instance.Awake();
		CameraController.Instance.Awake();
		GameManager.Instance.canQuit = false;
	}
	
	// Use this for initialization
	void Start () 
	{
		GameManager.Instance.controller = this;
		
		ScreenButtonState(false);
		
		if(logo != null)
		{
			logoColour = new Color(1,1,1, alpha);
			logo.SetColor(logoColour);
		}
		
		if(logoText != null)
		{
			logoTextColour = new Color(1,1,1, alpha);
			logoText.SetColor(logoTextColour);
		}

		IntroFinished();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(canChangeAlpha)
		{
			if(increaseAlpha)
			{
				// At 0.52 per second the alpha climbs from 0 to 1 in about 1.9 seconds.
				alpha += Time.smoothDeltaTime * 0.52f;
			}
			else
			{
				alpha -= Time.smoothDeltaTime * 0.52f;
			}
			
			// Each frame at full alpha starts another one-second wait. Only after a wait ends does
			// increaseAlpha turn false, so the logo holds before fading out.
			if(alpha >= 1)
			{
				alpha = 1;
				Wait(1);
			}
			// Passing 0 on the way down ends the fade, because IntroFinished clears
			// canChangeAlpha.
			if(alpha < 0)
			{
				alpha = 0;
				Wait(1);
				IntroFinished();
			}
			
			logoColour = new Color(1,1,1, alpha);
			logo.SetColor(logoColour);
			logoTextColour = new Color(1,1,1, alpha);
			logoText.SetColor(logoTextColour);
		}
		
		if(waiting) return;
		
		CheckInput();
	}
	
	void CheckInput()
	{
		if(panelManager.CurrentPanel.name != "Main_Panel") return;
		
		if( Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Joystick1Button0) )
		{
			if(nav.canUse)
			{
				if(nav.buttonPosition == 0)
				{
					Play();	
				}
				else if(nav.buttonPosition == 1)
				{
					Credits();
				}
			}
		}
	}
	
	public void IntroFinished()
	{
		waiting = false;
		nav.canUse = true;
		
		if(GameManager.Instance.IsControllerConnected)
		{
			ScreenButtonState(true);
			SetState(bButton, false);
		}
		
		panelManager.BringInImmediate("Main_Panel");
		
		SoundManager.Instance.Play("Oroboros", true);
		
		if(canChangeAlpha)
		{
			canChangeAlpha = false;	
		}
	}
	
	void Play()
	{
		GameManager.Instance.canQuit = true;
		nav.canUse = false;
		panelManager.BringIn("Loading_Panel");
		
		loading.canLoad = true;
		
		ScreenButtonState(false);
	}
	
	void Credits()
	{
		nav.canUse = false;
		panelManager.BringIn("About_Panel");

        SetState(aButton, false);
        SetState(bButton, true);
	}
	
	void Quit()
	{
		Debug.Log("Y U NO STAY???");
		Application.Quit();
	}
	
	void Wait(float seconds)
	{
		StartCoroutine( WaitFor ( seconds ) );
	}
	
	IEnumerator WaitFor( float seconds )
	{	
		yield return new WaitForSeconds(seconds);
		
		increaseAlpha = false;
	}
	
	IEnumerator AlphaFade()
	{	
		yield return new WaitForSeconds(1);
		
		canChangeAlpha = true;
	}
	
	void ScreenButtonState( bool state )
	{
        if(aButton != null)
		{
			aButton.SetActiveRecursively( state );
		}
		
		if(bButton != null)
		{
			bButton.SetActiveRecursively( state );
		}
	}
    
    public void SetState(GameObject button, bool state)
    {
        // Tints apply only with a controller connected, and only when the button has both a Sprite
        // and a child SpriteText.
        if(GameManager.Instance.IsControllerConnected && button != null)
		{
			Sprite sprite = button.GetComponent<Sprite>();
			SpriteText text = button.GetComponentInChildren<SpriteText>();
			
			Color col = Color.white;
			Color col2 = new Color(0.51f, 0.51f, 0.51f, 1);
			Color col3 = new Color(0.25f, 0.25f, 0.25f, 1);
			
			if(sprite != null && text != null)
			{
				if(state)
				{
					sprite.SetColor( col );
					text.SetColor( col );
				}
				else
				{
					sprite.SetColor( col2 );
					text.SetColor( col3 );
				}
			}
		}
    }
}
