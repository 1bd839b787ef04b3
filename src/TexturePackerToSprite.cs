/*
 * Sets a Sprite's UVs from a named frame in a sprite-sheet text file loaded from Resources/Files.
 * SetSprite finds the frame's line, reads the rectangle two lines below it, and parses x, y, width
 * and height. It then applies them to the Sprite on the same GameObject. Loaded files are cached
 * by name in textFiles across calls, and null entries are skipped when searching.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("UI/TexturePackerToSprite")]
public class TexturePackerToSprite : MonoBehaviour
{
	public string spriteName;
	public string fileName;
	
	private Sprite sprite;
	private string rectInfo;
	
	private List<TextAsset> textFiles = new List<TextAsset>();
	
	public void SetSprite()
	{
		sprite = this.gameObject.GetComponent<Sprite>();
		
		GetSpriteInfo();
		
		Rect rect = GetRect();
		
		Debug.Log( 
			"Updating Sprite: " + this.gameObject.name 
			+ ", New Sprite: " + spriteName  
			+ "\n" 
			+ "Info: x: " + rect.x.ToString()
			+ ", y: " + rect.y.ToString()
			+ ", w: " + rect.width.ToString()
			+ ", h: " + rect.height.ToString()
		);
		
		
		
		Vector2 lowerLeft = new Vector2(rect.x, rect.y);
		Vector2 dimensions = new Vector2(rect.width, rect.height);
		
		if(sprite != null)
		{
			sprite.SetUVsFromPixelCoords(rect);
			sprite.SetLowerLeftPixel(lowerLeft);
			sprite.SetPixelDimensions(dimensions);
		}
	}
	
	void GetSpriteInfo()
	{
		TextAsset file = GetFile(fileName);
		string[] lines = file.text.Split('\n');
		
		for(int i = 0; i < lines.Length; i++)
		{
			string tempText = lines[i].Trim();
					
			// The name must follow the opening quote, so another frame ending in it does not match.
			if(tempText.Contains("\"" + spriteName + ".png"))
			{
				rectInfo = lines[i + 2];
			}
		}
	}
	
	Rect GetRect()
	{
		Rect rect = new Rect(0,0,0,0);
		
		// For a line such as "frame": {"x":10,"y":20,"w":30,"h":40}, the split puts 10, 20, 30 and
		// 40 at tokens 3, 5, 7 and 9. That gives x 10, y 20 + 40 = 60, width 30 and height 40, and
		// this y is used as the lower-left pixel.
		string[] tokens = rectInfo.Split(new char[] {',', ':', '{', '}'});
		
		for(int i = 0; i < tokens.Length; i++)
		{
			rect.x = float.Parse(tokens[3]);
			rect.y = float.Parse(tokens[5]) + float.Parse(tokens[9]);
			rect.width = float.Parse(tokens[7]);
			rect.height = float.Parse(tokens[9]);
		}
		
		return rect;
	}
	
	TextAsset GetFile(string fileName)
	{
		TextAsset file = null;
		bool isLoaded = false;
		
		for(int i = 0; i < textFiles.Count; i++)
		{
			if(textFiles[i] != null && textFiles[i].name == fileName)
			{
				file = textFiles[i];
				isLoaded = true;
			}
		}
		
		if(!isLoaded)
		{
			file = Resources.Load("Files/" + fileName) as TextAsset;
			textFiles.Add(file);
		}
		
		return file;
	}
}
