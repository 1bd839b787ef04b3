/*
 * Grows go's scale each frame by scale × speed × frame time. Once its x scale passes 0.4, it loads
 * the next level and destroys itself. Start reads the next and current level from GameManager's
 * level controller and deletes the current one at once. With no controller it treats this as the
 * menu leading to level 1 and swaps the two scenes only at the end. When the next level is End it
 * swaps immediately.
 */
using UnityEngine;

public class MenuScale : MonoBehaviour {
	
	public GameObject go;
	public Vector3 scale;
	
	public float speed = 10f;
	public bool canLoad = true;
		
	string nextLevel = string.Empty;
	string currentLevel = string.Empty;
	
	bool isMainMenu;
		
	void Start()
	{
		if(GameManager.Instance.levelController != null)
		{
			nextLevel = GameManager.Instance.levelController.nextLevel;
			currentLevel = GameManager.Instance.levelController.currentLevel;
			GameManager.Instance.DeleteScene(currentLevel);
		}
		else
		{
			nextLevel = GameManager.LEVEL_1;
			currentLevel = GameManager.MENU;
			isMainMenu = true;
		}
		if(nextLevel == GameManager.END)
		{
			GameManager.Instance.LoadAndDelete(nextLevel, currentLevel);
			
			Destroy(this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if(!canLoad) return;
		
		if(nextLevel == string.Empty
			|| currentLevel == string.Empty) return;
		
		// size
		if(go.transform.localScale.x > .4f)
		{
			if(isMainMenu)
			{
				GameManager.Instance.LoadAndDelete(nextLevel, currentLevel);
			}
			else
			{
				GameManager.Instance.LoadScene(nextLevel);
			}
			
			Destroy(this.gameObject);
		}
		else
		{
			Vector3 temp = go.transform.localScale;
			temp += scale * (Time.smoothDeltaTime * speed);
			go.transform.localScale = temp;
		}
	}
}
