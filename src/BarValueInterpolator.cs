/*
 * Steps a UIProgressBar's Value toward amount by 0.005 per frame, up or down as increase selects.
 * Awake starts the bar at amount, so it only moves once amount is changed.
 */
using UnityEngine;

[AddComponentMenu("UI/BarValueInterpolator")]
public class BarValueInterpolator : MonoBehaviour
{
	public UIProgressBar bar;
	public float amount;
	public bool increase;
	
	void Awake()
	{
		bar.Value = amount;	
	}
	
	void Update()
	{
		if(increase)
		{
			if(bar.Value < amount)
			{
				if(bar.Value == amount) return;
				bar.Value += .005f;
			}
		}
		else
		{
			if(bar.Value > amount)
			{
				if(bar.Value == amount) return;
				bar.Value -= .005f;
			}
		}
	}
	
	/// <summary>
	/// True only while the bar is above amount, which is while a decrease is still running.
	/// </summary>
	public bool BarAnimating()
	{
		bool animating = false;
		if(bar.Value > amount)
		{
			animating = true;
		}
		else
		{
			animating = false;	
		}
		
		return animating;
	}
}
