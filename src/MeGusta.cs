/*
 * Once go moves past x -35, hides the arrows renderer and shows the gusta renderer, with no switch
 * back.
 */
using UnityEngine;

public class MeGusta : MonoBehaviour
{
    public GameObject go;
	public GameObject arrows;
	public GameObject gusta;
	
	void Update()
	{
		if(go.transform.localPosition.x > -35)
		{
			arrows.renderer.enabled = false;
			gusta.renderer.enabled = true;
		}
	}
}
