/*
 * A text object: its string, colour, font and size, measured from the text's length and font
 * size, wrapping at its width when one is given.
 */
using UnityEngine;
using UnityEngine.UI;

public class MGTextField : MGBaseObject
{
	public enum hAlign { left, center, right }
	public enum vAlign { top, center, bottom }
	
	public static Font defaultFont;
	public static int defaultFontSize = 48;
	
	public Text uText;
	public float maxWidth;
	
	public string currentString { get { return uText.text; } }
	public Color currentColor { get { return uText.color; } }
	
	public void setup(string inText, Color inColor, Font inFont, int inSize, float inWidth)
	{
		uText = gameObject.AddComponent<Text>();
		uText.font = inFont != null ? inFont : defaultFont;
		uText.fontSize = inSize > 0 ? inSize : defaultFontSize;
		uText.color = inColor;
		maxWidth = inWidth;
		setString(inText);
	}
	
	public void setString(string inText)
	{
		uText.text = inText;
	}
	
	public void setColor(Color inColor)
	{
		uText.color = inColor;
	}
	
	public override bool visible
	{
		get { return uText.enabled; }
		set { uText.enabled = value; }
	}
	
	/// <summary>
	/// Each character is half the font size wide; the text wraps onto more lines past maxWidth.
	/// </summary>
	float lineWidth { get { return uText.text.Length * uText.fontSize * 0.5f; } }
	
	int lines { get { return maxWidth > 0 ? System.Math.Max(1, (int)System.Math.Ceiling(lineWidth / maxWidth)) : 1; } }
	
	public override float w
	{
		get { return (maxWidth > 0 ? Mathf.Min(lineWidth, maxWidth) : lineWidth) * Mathf.Abs(transform.lossyScale.x); }
	}
	
	public override float h
	{
		get { return lines * uText.fontSize * Mathf.Abs(transform.lossyScale.y); }
	}
}
