/*
 * Registers this GameObject with GameManager at Start, so DeleteScene can later destroy it by
 * name.
 */
using UnityEngine;

public class AddSceneOnLoad : MonoBehaviour
{
	void Start()
	{
		GameManager.Instance.AddScene(this.gameObject);
	}
}
