/*
 * The game's shared assets: fonts, UI colours, the prefabs of the menu and the game engine, the
 * tutorial finger, and the car ids. On the main scene's one object beside GE_Main.
 */
using System.Collections.Generic;
using UnityEngine;

public class GE_Assets : MonoBehaviour
{
	static GE_Assets _instance;
	
	public Font currentFont;
	public Font englishFont;
	public Font comboFont;
	
	public Color color_UI_gold = new Color(1f, 0.78f, 0.2f);
	public Color color_UI_darkGrey = new Color(0.2f, 0.2f, 0.2f);
	
	public Transform menuTransform;
	public Transform engineTransform;
	public Transform tutorialFinger;
	
	public List<string> carDataIDs = new List<string>();
	public List<Texture2D> carTextures = new List<Texture2D>();
	
	public static GE_Assets instance
	{
		get { return _instance; }
	}
	
	public void init()
	{
		_instance = this;
		
		englishFont = Resources.Load<Font>("englishFont");
		comboFont = Resources.Load<Font>("comboFont");
		currentFont = englishFont;
		
		// The finger prefab's two parts, which the tutorial moves.
		if (tutorialFinger == null)
		{
			tutorialFinger = new GameObject("tutorialFinger").transform;
			new GameObject("thumb").transform.SetParent(tutorialFinger);
			new GameObject("nib").transform.SetParent(tutorialFinger);
			tutorialFinger.gameObject.SetActive(false);
		}
		
		carDataIDs.Clear();
		
		foreach (DataTypes.Car car in Data.Cars)
		{
			carDataIDs.Add(car.id);
		}
	}
	
	/// <summary>
	/// Loads the cars' art, once.
	/// </summary>
	public void loadMainAssets()
	{
		if (carTextures.Count > 0)
		{
			return;
		}
		
		foreach (string id in carDataIDs)
		{
			carTextures.Add(Resources.Load<Texture2D>(id));
		}
	}
}
