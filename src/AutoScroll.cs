/*
 * Scrolls a UIScrollList on its own while canScroll is true, advancing a 0 to 1 position each
 * frame and jumping back to 0 on reaching 1.
 */
using UnityEngine;

[AddComponentMenu("UI/AutoScroll")]
public class AutoScroll : MonoBehaviour
{
    public UIScrollList list;
	
	private float mPosition;
	
	private bool startScroll;
	
	public float speedModifier = 0.05f;
	
	public float position
	{
		get { return mPosition; }
	}
	public bool canScroll
	{
		get { return startScroll; }
		set { startScroll = value; }
	}

	void Update()
	{
		if(startScroll)
		{	
			list.ScrollPosition = mPosition;
			// At the default 0.05 per second, one full pass takes about 20 seconds.
			mPosition += Time.smoothDeltaTime * speedModifier;
			
			if(mPosition >= 1)
			{
				mPosition = 0;
			}
		}
	}
	
	public void Reset()
	{
		mPosition = 0;
		list.ScrollPosition = 0;
		startScroll = false;
	}
}
