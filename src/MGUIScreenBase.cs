/*
 * The base of every menu screen: builds its objects when opened and removes them when closed,
 * creates text, sprites and objects on itself, and routes touches to the handlers registered on
 * objects by hit-testing their colliders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MGUIScreenBase : MGBaseObject
{
	/// <summary>
	/// The text passed to openUIScreen.
	/// </summary>
	public string screenData = string.Empty;
	
	public bool validInScreenNavTrail = true;
	
	protected Camera _uiCamera;
	protected bool triggerSoundOnOpen = true;
	protected bool _triggerMenuMusic = true;
	protected bool _handleBackButton = false;
	protected bool animatedUIEnabledOnNewObjects = true;
	
	protected List<MGUIInteraction> _interactions = new List<MGUIInteraction>();
	
	public override void init()
	{
		_uiScreen = this;
		_uiCamera = MGMenuSystem.instance.uiCam;
	}
	
	protected float rightBorder { get { return _uiCamera.orthographicSize * _uiCamera.aspect; } }
	protected float leftBorder { get { return -rightBorder; } }
	protected float topBorder { get { return _uiCamera.orthographicSize; } }
	protected float bottomBorder { get { return -topBorder; } }
	
	protected virtual void createScreenArrangement()
	{
	}
	
	public virtual void openScreen()
	{
		gameObject.SetActive(true);
		
		createScreenArrangement();
		
		if (triggerSoundOnOpen && MGSoundManager.instance != null)
		{
			MGSoundManager.instance.playSoundByName(MGSoundManager.UI_OpenScreenSound, 1f);
		}
	}
	
	/// <summary>
	/// Removes every object the screen created, with their interactions.
	/// </summary>
	public virtual void closeScreen()
	{
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			Destroy(transform.GetChild(i).gameObject);
		}
		
		_interactions.Clear();
	}
	
	protected virtual void resetAnimationData()
	{
	}
	
	public MGTextField createText(string inText, MGTextField.hAlign inH = MGTextField.hAlign.center, MGTextField.vAlign inV = MGTextField.vAlign.center, Color? inColor = null, Font inFont = null, int inSize = 0, float inWidth = 0)
	{
		GameObject go = new GameObject("text");
		go.transform.SetParent(transform, false);
		
		MGTextField text = go.AddComponent<MGTextField>();
		text._uiScreen = this;
		text.setup(inText, inColor ?? Color.white, inFont, inSize, inWidth);
		
		return text;
	}
	
	public MGTextField createText(string inText, int inSize)
	{
		return createText(inText, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, inSize);
	}
	
	/// <summary>
	/// A copy of a prefab, placed on this screen.
	/// </summary>
	public MGBaseObject createObj(Transform inPrefab)
	{
		Transform t = Instantiate(inPrefab);
		t.SetParent(transform, false);
		t.gameObject.SetActive(true);
		
		MGBaseObject obj = t.gameObject.AddComponent<MGBaseObject>();
		obj._uiScreen = this;
		
		return obj;
	}
	
	public void changeTargetFadeColorOnObj(MGBaseObject inObj, Color inColor)
	{
		if (inObj is MGTextField)
		{
			((MGTextField)inObj).setColor(inColor);
		}
		else
		{
			inObj.setMeshColor(inColor);
		}
	}
	
	/// <summary>
	/// Scales the text so it takes at most the given fractions of the object's width and height.
	/// </summary>
	public void ScaleTextFitObject(MGTextField inText, MGBaseObject inObj, float inWidthFraction, float inHeightFraction)
	{
		float fit = Mathf.Min(inObj.w * inWidthFraction / inText.w, inObj.h * inHeightFraction / inText.h);
		inText.s *= fit;
	}
	
	/// <summary>
	/// Gives the object a collider of its size times bcExpand and calls the handler for each
	/// touch phase that matches inPhase (all matches every phase).
	/// </summary>
	public MGUIInteraction setObjectInteraction(MGBaseObject inObj, Action<MGUIInteraction> inHandler, MGUIInteraction.interactionPhase inPhase = MGUIInteraction.interactionPhase.up, float bcExpand = 1f, string stringVal = "", int intVal = 0)
	{
		BoxCollider bc = inObj.GetComponent<BoxCollider>();
		
		if (bc == null)
		{
			bc = inObj.gameObject.AddComponent<BoxCollider>();
		}
		
		Vector3 scale = inObj.transform.lossyScale;
		bc.size = new Vector3(inObj.w / Mathf.Abs(scale.x) * bcExpand, inObj.h / Mathf.Abs(scale.y) * bcExpand, 1);
		
		MGUIInteraction uii = new MGUIInteraction();
		uii.sourceObject = this;
		uii.parentObj = inObj;
		uii.collider = bc;
		uii.methodCall = inHandler;
		uii.triggerPhase = inPhase;
		uii.stringVal = stringVal;
		uii.intVal = intVal;
		
		_interactions.Add(uii);
		
		return uii;
	}
	
	public virtual bool handleDown(int tID, Vector3 tPosition)
	{
		return dispatch(tID, tPosition, MGUIInteraction.interactionPhase.down, MGUIInteraction.interactionPhase.downOutside);
	}
	
	public virtual bool handleMove(int tID, Vector3 tPosition)
	{
		return dispatch(tID, tPosition, MGUIInteraction.interactionPhase.move, MGUIInteraction.interactionPhase.moveOutside);
	}
	
	public virtual bool handleUp(int tID, Vector3 tPosition)
	{
		return dispatch(tID, tPosition, MGUIInteraction.interactionPhase.up, MGUIInteraction.interactionPhase.upOutside);
	}
	
	/// <summary>
	/// Calls each live interaction whose phase matches: the inside phase when the point is within
	/// its collider, the outside phase only for the interaction the touch went down on. Returns
	/// whether any collider was hit.
	/// </summary>
	bool dispatch(int tID, Vector3 tPosition, MGUIInteraction.interactionPhase inside, MGUIInteraction.interactionPhase outside)
	{
		bool hit = false;
		
		foreach (MGUIInteraction uii in _interactions.ToArray())
		{
			if (this == null)
			{
				break;
			}
			
			if (uii.parentObj == null || !uii.parentObj.gameObject.activeInHierarchy || !uii.collider.enabled)
			{
				continue;
			}
			
			Bounds b = uii.collider.bounds;
			bool isIn = tPosition.x >= b.min.x && tPosition.x <= b.max.x && tPosition.y >= b.min.y && tPosition.y <= b.max.y;
			bool owned = uii.touchID == tID;
			MGUIInteraction.interactionPhase phase = isIn ? inside : outside;
			hit |= isIn;
			
			if (isIn && inside == MGUIInteraction.interactionPhase.down)
			{
				uii.touchID = tID;
			}
			else if (inside == MGUIInteraction.interactionPhase.up)
			{
				uii.touchID = -1;
			}
			
			if ((isIn || owned) && (uii.triggerPhase == MGUIInteraction.interactionPhase.all || uii.triggerPhase == phase))
			{
				uii.currentPhase = phase;
				uii.deltaTouchPosition = tPosition - uii.touchPosition;
				uii.touchPosition = tPosition;
				uii.methodCall(uii);
			}
		}
		
		return hit;
	}
	
	/// <summary>
	/// The device's back key, for screens that handle it.
	/// </summary>
	public void handleBackKey()
	{
		if (_handleBackButton)
		{
			handleBack(null);
		}
	}
	
	protected virtual void handleBack(MGUIInteraction uii = null)
	{
		MGMenuSystem.instance.openPreviousScreen();
	}
}
