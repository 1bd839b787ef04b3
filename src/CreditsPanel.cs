/*
 * Drives the About panel. Each time it starts or is enabled, it hides the on-screen back button
 * when a controller is connected, or the X and Y prompts when none is. While About_Panel is
 * current, Return or joystick button 1 goes back to Main_Panel, and with a controller the X and Y
 * buttons open two external web pages. Going back restores the main menu's A/B prompt tints and
 * turns menu navigation back on after one second.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("UI/CreditsPanel")]
public class CreditsPanel : MonoBehaviour
{
	public GameObject backButton;
	
	public GameObject xButton;
	public GameObject yButton;
	
	// Use this for initialization
	void Start ()
    {
        if(GameManager.Instance.IsControllerConnected)
        {
            backButton.SetActiveRecursively(false);
        }
        else
        {
            xButton.SetActiveRecursively(false);
            yButton.SetActiveRecursively(false);
        }
	}
	
	void OnEnable()
	{
        if(GameManager.Instance.IsControllerConnected)
        {
            backButton.SetActiveRecursively(false);
        }
        else
        {
            xButton.SetActiveRecursively(false);
            yButton.SetActiveRecursively(false);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
		
		// Input is ignored unless this is the current panel, so keys pressed on other panels
		// cannot trigger Back.
		if(GameManager.Instance.controller.panelManager.CurrentPanel.name != "About_Panel") return;
		
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Joystick1Button1))
		{
			Back();
		}
		
		if(GameManager.Instance.IsControllerConnected)
		{
			if(Input.GetKeyDown(KeyCode.Joystick1Button2))
			{
				Application.OpenURL("http://developer-one.example");
			}
			
			if(Input.GetKeyDown(KeyCode.Joystick1Button3))
			{
				Application.OpenURL("http://developer-two.example");
			}
		}
	}
	
	void Back()
	{
        // Navigation stays disabled until this one-second wait ends, so the same key press does
        // not also act on the main menu.
        StartCoroutine( Wait() );
        GameManager.Instance.controller.SetState(GameManager.Instance.controller.aButton, true);
        GameManager.Instance.controller.SetState(GameManager.Instance.controller.bButton, false);
        GameManager.Instance.controller.panelManager.BringIn("Main_Panel");
	}
    
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1);
        GameManager.Instance.controller.nav.canUse = true;
    }
}
