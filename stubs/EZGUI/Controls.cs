// A small replacement for the six EZ GUI controls the scripts call, not EZ GUI itself: each keeps
// what it is given; nothing is drawn.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
	// The child panel brought in last.
	public GameObject CurrentPanel { get; private set; }

	public void BringIn(string panelName)
	{
		Transform panel = transform.children.Find(t => t.name == panelName);
		CurrentPanel = panel == null ? null : panel.gameObject;
	}

	public void BringInImmediate(string panelName)
	{
		BringIn(panelName);
	}
}

public class UIScrollList : MonoBehaviour
{
	public float ScrollPosition;
}

public class UIProgressBar : MonoBehaviour
{
	public float Value;
}

public class UIButton : MonoBehaviour
{
}

public class Sprite : MonoBehaviour
{
	public Color color;
	public Rect uvRect;
	public Vector2 lowerLeftPixel;
	public Vector2 pixelDimensions;

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetUVsFromPixelCoords(Rect pxCoords)
	{
		uvRect = pxCoords;
	}

	public void SetLowerLeftPixel(Vector2 lowerLeft)
	{
		lowerLeftPixel = lowerLeft;
	}

	public void SetPixelDimensions(Vector2 size)
	{
		pixelDimensions = size;
	}
}

public class SpriteText : MonoBehaviour
{
	public Color color;

	public void SetColor(Color c)
	{
		color = c;
	}
}
