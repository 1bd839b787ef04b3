/*
 * When canLoad is set, loads levelToLoad additively on Awake, then runs GameManager.Awake to
 * register the singleton.
 */
using UnityEngine;

[AddComponentMenu("GameStarter")]
public class GameStarter : MonoBehaviour
{
	GameObject menu;
	public string levelToLoad = GameManager.MENU;
	public bool canLoad = true;
	
	void Awake()
	{
		if(canLoad)	
		{
			Application.LoadLevelAdditive(levelToLoad);
		}
		
		GameManager.Instance.Awake();
	}
}
