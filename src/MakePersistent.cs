/*
 * Keeps go from being destroyed on scene load, repeating the call every frame.
 */
using UnityEngine;

public class MakePersistent : MonoBehaviour
{
	public GameObject go;
	
	void Awake()
	{
		
	}
	
	void Update()
	{
		DontDestroyOnLoad(go);
	}
}
