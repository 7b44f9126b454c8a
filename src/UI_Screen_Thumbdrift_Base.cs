/*
 * The game's screen base: an optional background, the slanted layout the screens line items
 * along, slam-in items, buttons with and without labels, the back button and menu music.
 */
using System;
using UnityEngine;

public class UI_Screen_Thumbdrift_Base : MGUIScreenBase
{
	protected bool _useBG = true;
	protected MGBaseObject _bg;
	protected MGButton _backBtn;
	
	/// <summary>
	/// Number of slam items added since the last animation reset; each is placed one step later.
	/// </summary>
	protected int _hSlamIntroStack = 0;
	
	/// <summary>
	/// The direction of the screens' 10 degree slant.
	/// </summary>
	protected Vector3 slantForward = new Vector3(Mathf.Cos(10 * Mathf.Deg2Rad), Mathf.Sin(10 * Mathf.Deg2Rad), 0);
	
	protected override void createScreenArrangement()
	{
		if (_useBG)
		{
			createBG("uiBackground");
		}
	}
	
	public override void openScreen()
	{
		base.openScreen();
		
		if (_triggerMenuMusic && MGLocalStorage.getInt("musicOn", 1) > 0)
		{
			MGSoundManager.instance.setMusic("td_menuloop", true);
		}
	}
	
	protected override void resetAnimationData()
	{
		_hSlamIntroStack = 0;
	}
	
	/// <summary>
	/// A background sprite stretched over the whole screen, behind everything else.
	/// </summary>
	protected MGBaseObject createBG(string inName)
	{
		_bg = createSprite(inName);
		_bg.sx = rightBorder * 2 / _bg.w;
		_bg.sy = topBorder * 2 / _bg.h;
		_bg.z = 100;
		
		return _bg;
	}
	
	/// <summary>
	/// A sprite placed at inPosition; inDirection is the side it slams in from, and later items
	/// in the same stack come in inDelay seconds apart.
	/// </summary>
	protected MGBaseObject addHorizontalSlamItem(string inName, Vector3 inPosition, float inDirection, float inDelay, bool inAnimate)
	{
		MGBaseObject item = createSprite(inName);
		item.transform.position = inPosition;
		item.rz = MathLib.degreesToRadians(10);
		
		_hSlamIntroStack++;
		
		return item;
	}
	
	protected MGButton createButtonSprite(string inName, Action<MGUIInteraction> inHandler, string stringVal, int intVal, float bcExpand = 1f)
	{
		MGButton btn = createSprite<MGButton>(inName);
		btn.InitButton(inHandler, stringVal, intVal, bcExpand);
		
		return btn;
	}
	
	protected MGButton createLabeledButtonSprite(string inLabel, string inName, Action<MGUIInteraction> inHandler, string stringVal, int intVal, float bcExpand = 1f)
	{
		MGButton btn = createButtonSprite(inName, inHandler, stringVal, intVal, bcExpand);
		addButtonLabel(btn, inLabel);
		
		return btn;
	}
	
	/// <summary>
	/// Puts a text label on the button, in front of it.
	/// </summary>
	protected void addButtonLabel(MGButton btn, string inLabel)
	{
		btn.label = createText(inLabel, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 36);
		btn.label.transform.SetParent(btn.transform, false);
		btn.label.s = 1f / btn.s;
		btn.label.lz = -5;
	}
	
	/// <summary>
	/// A back button in the top left corner; a release on it runs handleBack.
	/// </summary>
	protected void createBackBtn(bool inAnimate)
	{
		_backBtn = createSprite<MGButton>("gBtnBack");
		_backBtn.s = 0.5f;
		_backBtn.x = leftBorder + _backBtn.w2 + 20;
		_backBtn.y = topBorder - _backBtn.h2 - 20;
		
		setObjectInteraction(_backBtn, handleBack, MGUIInteraction.interactionPhase.up, 1.5f);
	}
}
