/*
 * Names a sprite and holds its size in pixels, read from its texture.
 */
using UnityEngine;

public class MGSpriteData
{
	public string spriteName = string.Empty;
	public float width;
	public float height;
	public Texture texture;
	
	public MGSpriteData(string inName)
	{
		spriteName = inName;
		texture = Resources.Load<Texture2D>(inName);
		width = texture.width;
		height = texture.height;
	}
}
