/*
 * A slider maps a handle's position along a base sprite to a value between min and max. It shows
 * that value in an optional label and reports changes and saves through callbacks. The value is
 * stored normalized to 0–1, and val converts it both ways and moves the handle. change follows a
 * drag position, and save writes the value to local storage. TimeSection is a plain pair of a
 * duration and a label.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeSection
{
	public float duration = 0f;
	public string label = string.Empty;
}

public class MGSliderBar:MGBaseObject
{
	public float min = 0f;
	public float max = 1f;

	public float sliderHandleEdgePadding = 0f;
	
	public bool isHandleDown = false;
	
	public System.Action<MGSliderBar,float> changeCallback;
	public System.Action<MGSliderBar,float> saveCallback;
	
	float _valNormal = 0f;
	public MGTextField sliderLabel = null;
	public MGBaseObject sliderBase;
	public MGBaseObject sliderHandle;
	
	public string saveKey = string.Empty;
	
	public bool useRoundedDisplay = false;
	
	public float val
	{
		// With min 0, max 10 and a normal of 0.25, val reads 2.5.
		get { return min + (_valNormal * (max - min)); }
		set 
		{ 
			// Values at or below min give a normal of 0. There is no upper limit here, so a value
			// above max gives a normal above 1.
			_valNormal = (value - min) > 0 ? (value - min) / (max - min) : 0;
			
			if (sliderHandle != null)
			{
				sliderHandle.x = (-sliderBase.w2) + (_valNormal * (sliderBase.w - sliderHandle.w)) + sliderHandle.w2;
			}
			
			if (sliderLabel != null)
			{
				sliderLabel.setString(labelString + ": " + getValDisplay(val));
			}
		}
	}
	
	//for changing things like 0 - 1 = "east" "west" etc
	public bool useMappedLabelOverrides = false;
	public List<LabelOverride> labelOverrides = new List<LabelOverride>();
	
	public string getValDisplay(float inBaseVal)
	{
		// The first override whose range holds the value wins. The minimum is inclusive and the
		// maximum exclusive. With 0–0.5 as "west" and 0.5–1 as "east", a value of 0.5 shows
		// "east".
		if (useMappedLabelOverrides)
		{
			foreach (LabelOverride lo in labelOverrides)
			{
				if (inBaseVal >= lo.overrideValMin && inBaseVal < lo.overrideValMax)
				{
					return lo.overrideLabel;
				}
			}
		}
		
		// Otherwise the value is scaled by valDisplaymultiple. With a multiple of 100, 0.256 shows
		// 26 when rounded, or 25.60 with two decimals.
		if (useRoundedDisplay)
		{
			return Mathf.Round(inBaseVal * valDisplaymultiple).ToString();
		}
		else
		{
			return string.Format("{0:N2}", (inBaseVal * valDisplaymultiple));
		}
	}
	
	public string labelString = string.Empty;
	public float valDisplaymultiple = 1f;
	
	public void addLabelOverride(float valMin, float valMax, string inLabelOverride)
	{
		// Adding any override turns mapped labels on.
		useMappedLabelOverrides = true;
		
		LabelOverride lo = new LabelOverride();
		
		lo.overrideValMin = valMin;
		lo.overrideValMax = valMax;
		lo.overrideLabel = inLabelOverride;
		
		labelOverrides.Add(lo);
	}
	
	public override void init()
	{
		base.init();
	}
	
	public override float w 
	{ 
		get 
		{
			if (sliderLabel != null && sliderLabel.w > sliderBase.w)
			{
				return (sliderLabel.x + sliderLabel.w2) - (sliderBase.x - sliderBase.w2);
			}
			else
			{
				return sliderBase.w;
			}
		} 
	}
	
	public override float h
	{
		get 
		{ 
			if (sliderLabel != null)
			{
				return (sliderLabel.y + sliderLabel.h2) - (sliderBase.y - sliderBase.h2); 
			}
			else
			{
				return sliderBase.h; 
			}
		} 
	}
	
	public void updateLabelDisplay()
	{
		if (sliderLabel != null)
		{
			// getValDisplay returns a string, and the {0:N2} format has no effect on a string, so
			// the label shows that text unchanged.
			sliderLabel.setString(labelString + ": " + string.Format("{0:N2}", getValDisplay(val)));
		}
	}
	
	/// <summary>
	/// Handles a drag position. The handle is moved to it, sliderHandle.lx is read back as s, and s
	/// is clamped so the handle stays within the edge padding of the base. The clamped position is
	/// then turned into a normal between sMin and sMax, so a handle midway gives 0.5. The change
	/// callback receives the new val before the label updates.
	/// </summary>
	public float change(Vector3 tPosition)
	{
		sliderHandle.x = tPosition.x;
		sliderHandle.y = tPosition.y;
		
		float s = sliderHandle.lx;
		
		// Set slider handle pos in world coords
		sliderHandle.transform.localPosition = new Vector3(
			(sliderBase.transform.right * s).x, 
			(sliderBase.transform.right * s).y, 
			sliderHandle.transform.localPosition.z);
		
		// Clamp world X pos
		if (s > sliderBase.w2 - sliderHandleEdgePadding)
		{
			s = sliderBase.w2 - sliderHandleEdgePadding;
		}
		if (s < (-sliderBase.w2) + sliderHandleEdgePadding)
		{
			s = (-sliderBase.w2) + sliderHandleEdgePadding;
		}
		
		sliderHandle.lx = s;
		sliderHandle.ly = 0;		
		
		float sMin = (-sliderBase.w2) + sliderHandleEdgePadding;
		float sMax = sliderBase.w2 - sliderHandleEdgePadding;
		
		// The result is also clamped to 0..1, which covers a position that falls outside sMin and
		// sMax.
		_valNormal = (sliderHandle.lx - sMin) / (sMax - sMin);
		
		if (_valNormal < 0f) 	{	_valNormal = 0f;	}
		if (_valNormal > 1f) 	{	_valNormal = 1f;	}
		
		if (changeCallback != null)
		{
			changeCallback(this, val);
		}
		
		if (sliderLabel != null)
		{
			sliderLabel.setString(labelString + ": " + string.Format("{0:N2}", getValDisplay(val)));
		}
		
		return val;
	}
	
	/// <summary>
	/// Writes val under saveKey only when a key is set, and calls saveCallback either way.
	/// </summary>
	public void save()
	{
		if (saveKey != string.Empty)
		{
			MGLocalStorage.setFloat(saveKey, val);
		}
		
		if (saveCallback != null)
		{
			saveCallback(this, val);
		}
	}
}
