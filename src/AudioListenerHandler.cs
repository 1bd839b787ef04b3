/*
 * Gives GameManager an AudioListener if it has none yet, reusing the one on this GameObject or
 * adding a new one. Once one is registered, later handlers leave it in place.
 */
using UnityEngine;

public class AudioListenerHandler : MonoBehaviour 
{
	AudioListener listener;
	
	void Start() 
	{
		listener = gameObject.GetComponent<AudioListener>();
		
		if( listener != null && GameManager.Instance.listener == null) 
		{
			GameManager.Instance.listener = listener;
		}
		
		if( GameManager.Instance.listener == null 
			&& listener == null) 
		{
			listener = gameObject.AddComponent<AudioListener>();
			GameManager.Instance.listener = listener;	
		}
	}
}
