/*
 * Reveals the end screen in steps: the left head and text after 0.5 s, the right pair 0.5 s later,
 * then either the controller A prompt or the on-screen button after another 0.5 s. The coroutine
 * only flips flags, and Update copies them to the objects each frame until finishedCoroutine is
 * set, 0.2 s after the last step. Return or joystick button 0 unloads End and loads the menu at
 * any moment, even mid-sequence.
 */
using UnityEngine;
using System.Collections;

public class EndScreen : MonoBehaviour
{
	public GameObject leftHead;
	public GameObject rightHead;
	public GameObject leftText;
	public GameObject rightText;
	public UIButton button;
	public GameObject aButton;

	int heartsTotal;
	int heartsCollected;
	
	string level;
	
	bool showLeft = false;
	bool showRight = false;
	bool showButton = false;
	
	bool finishedCoroutine;
	
	void Start()
	{
		aButton.SetActiveRecursively(false);
		leftHead.SetActiveRecursively(showLeft);
		leftText.SetActiveRecursively(showLeft);
		rightHead.SetActiveRecursively(showRight);
		rightText.SetActiveRecursively(showRight);
		button.gameObject.SetActiveRecursively(showButton);
		
		StartCoroutine(ShowContentsSequentially());
	}
	
	IEnumerator ShowContentsSequentially()
	{
		yield return new WaitForSeconds(.5f);
		
		showLeft = true;
		
		yield return new WaitForSeconds(.5f);
		
		showRight = true;
		
		yield return new WaitForSeconds(.5f);
		
		// The A prompt is switched on here directly, because Update drives only the on-screen
		// button, not aButton.
		if(GameManager.Instance.IsControllerConnected)
		{
			aButton.SetActiveRecursively(true);
		}
		else
		{
			showButton = true;
		}
		
		yield return new WaitForSeconds(.2f);
		
		finishedCoroutine = true;
	}
	
	void Update()
	{	
		if(!finishedCoroutine)
		{
			leftHead.SetActiveRecursively(showLeft);
			leftText.SetActiveRecursively(showLeft);
			rightHead.SetActiveRecursively(showRight);
			rightText.SetActiveRecursively(showRight);
			button.gameObject.SetActiveRecursively(showButton);
		}
		
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Joystick1Button0))
		{
			OK();	
		}
	}
	
	void OK()
	{
		GameManager.Instance.LoadAndDelete(GameManager.MENU, GameManager.END);	
	}
}
