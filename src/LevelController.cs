/*
 * Registers the level with GameManager. R or joystick button 4 puts the player back at
 * resetPosition. NextLevel spawns the ChangeLevel prefab and hides this level by scaling it to
 * zero.
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{
	public string nextLevel;
	public GameObject player;
	public Transform resetPosition;
	
	public string currentLevel
	{
		get { return this.gameObject.name; }
	}
	
	void Awake()
	{
		GameManager.Instance.levelController = this;	
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.R) || Input.GetKeyDown(KeyCode.Joystick1Button4))
		{
			player.transform.localPosition = resetPosition.localPosition;
		}
	}
	
	public void NextLevel()
	{	
		Instantiate(Resources.Load("Prefabs/ChangeLevel"));
		this.gameObject.transform.localScale = Vector3.zero;
	}
	
	void MainMenu()
	{
		NextLevel();
		SoundManager.Instance.ClearAllSources();
	}
	
}
