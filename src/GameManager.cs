/*
 * Singleton that tracks scene root objects and swaps additively loaded scenes. Each scene's root
 * registers through AddScene, DeleteScene destroys registered roots by name, and LoadScene loads a
 * level additively, so LoadAndDelete and ReloadScene swap levels in place. Instance finds
 * _GameManager or instantiates the GameManager prefab from Resources. It also holds shared
 * references, the controller flag set in Awake from joystick names, and, once canQuit is set,
 * handles Escape or joystick button 7 by clearing every scene and reloading the menu. Destroying
 * it clears all registered scenes.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("GameManager")]
public class GameManager : MonoBehaviour 
{
	private static GameManager mInstance;
	
	public static string VERSION = "1.0.2";
	
	/// <summary>
	/// DeleteScene compares these names against registered object names, so a scene's root object
	/// must carry the same name to be removed.
	/// </summary>
	public static string MENU = "Menu";
	public static string LEVEL_1 = "Level01";
	public static string LEVEL_2 = "Level02";
	public static string LEVEL_3 = "Level03";
	public static string END = "End";
	
	public AudioListener listener;
	public MenuController controller;
	public LevelController levelController;
	public bool canQuit = false;
	
	public bool skipIntro;
	
	private bool controllerConnected;
	
	List<GameObject> scenes = new List<GameObject>();
	
	public static GameManager Instance
	{
	  get
	  {
			if(mInstance == null)
			{
		  	GameObject obj = GameObject.Find("_GameManager");
		  
		  	if (obj == null)
		  	{
			  	GameObject go = Instantiate(Resources.Load("Prefabs/GameManager")) as GameObject;
			  	go.name = "_GameManager";
			  	mInstance = go.GetComponent<GameManager>();
		  	}
		  	else
		  	{
			  	mInstance = obj.GetComponent<GameManager>();
		  	}
			}
	 		return mInstance;
	 	 }
	}
	
	public bool IsControllerConnected
	{
		get { return controllerConnected; }
		set { controllerConnected = value; }
	}	
	
	public void Awake()
	{
		mInstance = this;
		
		if(Input.GetJoystickNames().Length > 0)
		{
			IsControllerConnected = true;	
		}
	}
	
	public void AddScene(GameObject scene)
	{
		scenes.Add( scene );
	}
	
	public void LoadScene(string name)
	{
		Application.LoadLevelAdditive(name);
	}
	
	public void DeleteScene(string name)
	{
		// Deletes every registered object whose name matches, not just the first; walks backwards
		// so RemoveAt does not skip the entry after a deleted one.
		for(int i = scenes.Count - 1; i >= 0; i--)
		{
			if(scenes[i] != null && name == scenes[i].name)
			{
				Destroy(scenes[i]);
				scenes.RemoveAt(i);	
			}
		}
	}
	
	void DeleteAll()
	{
		for(int i = scenes.Count - 1; i >= 0; i--)
		{
			if(scenes[i] != null)
			{
				Destroy(scenes[i]);
				scenes.RemoveAt(i);	
			}
		}
	}
	
	public void LoadAndDelete(string load, string delete)
	{
		DeleteScene( delete );
		LoadScene( load );
	}
	
	public void ReloadScene( string name )
	{
		DeleteScene( name );
		LoadScene( name );
	}

	// Update is called once per frame
	void Update () 
	{	
		if(canQuit)
		{
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button7))
			{
				skipIntro = true;
				DeleteAll();
				LoadScene(GameManager.MENU);
				SoundManager.Instance.ClearAllSources();
			}
		}
		
	}
	
	void OnDestroy()
	{
		DeleteAll();
	}
}
