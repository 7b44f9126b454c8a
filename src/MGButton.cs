/*
 * A touch button tracks a pressed state, plays sounds, and on release either calls a handler or
 * opens a menu screen. The callback form of InitButton registers for every interaction phase and
 * routes them through InternalStateChangedCallback. That method marks the button pressed on down
 * and fires the handler on an up that follows a down. The destination form reacts to up only.
 * ChangeState keeps the pressed flag, the visual state and StateChangedCallback in step, and
 * Update pulses an optional glow layer.
 */
using UnityEngine;
using System;

public class MGButton : MGBaseObject
{
    // Property to check / set pressed state
    public bool Pressed
    {
        get;
        private set;
    }

    // Collider (for disabling / queries)
    public BoxCollider collider
	{
		get;
		private set;
	}

    // Setter for collider enable state
    public bool enabled
    {
        get
        {
            // Reads false while no collider has been found. Only the callback form of InitButton
            // finds one, and setting enabled before then does nothing.
            return collider != null && collider.enabled;
        }
        set
        {
            if (collider != null)
            {
                collider.enabled = value;
            }
        }
    }
	
	Type _destination;

    public Action<bool> StateChangedCallback;

	Action<MGUIInteraction> internalPressedCallback;

	public MGTextField label;

	public virtual void InitButton(Action<MGUIInteraction> callback, string stringVal, int intVal, float bcExpand = 1f)
	{
		internalPressedCallback = callback;
		
		MGMenuSystem.instance.getCurrentScreen().setObjectInteraction(this, InternalStateChangedCallback, MGUIInteraction.interactionPhase.all, bcExpand, stringVal, intVal);
		
		// The collider is looked up after setObjectInteraction. A null callback switches that
		// collider off, so the button still shows but cannot be pressed.
		collider = GetComponent<BoxCollider>();
		
		//callback wasn't attatched on impliments that might not want click callback attached
		if(callback == null) {
			collider.enabled = false;
		}
	}
	
	public virtual void InitButton(Type destination, string stringVal, int intVal, float bcExpand = 1f)
	{
		_destination = destination;

		// Registers for the up phase only, so a release opens the destination without going
		// through the pressed-state handling.
		_uiScreen.setObjectInteraction(this, goToDestination, MGUIInteraction.interactionPhase.up, bcExpand, stringVal, intVal);
	}

	void goToDestination(MGUIInteraction uii)
    {
        if (soundUp != string.Empty)
        {
            MGSoundManager.instance.playSoundByName(soundUp, 1f);
        }
        else
        {
            MGSoundManager.instance.playGenericUIBtnUp();
        }
        
        MGMenuSystem.instance.openUIScreen(_destination);
	}

    void InternalStateChangedCallback(MGUIInteraction interaction)
    {
		if (interaction.currentPhase == MGUIInteraction.interactionPhase.down)
        {
            // A repeated down while already pressed plays no sound and changes nothing.
            if (!Pressed)
            {
                if (soundDown != string.Empty)
                {
                    MGSoundManager.instance.playSoundByName(soundDown, 1f);
                }
                else
                {
                    MGSoundManager.instance.playGenericUIBtnDown();
                }
                
                ChangeState(true);
            }
        }
        else if (interaction.currentPhase == MGUIInteraction.interactionPhase.up)
        {
            // The handler runs only when the up follows a down on this button and the button is
            // still enabled. The up sound plays only when a handler is set. The pressed state is
            // cleared either way.
            if (Pressed && enabled)
            {
                if (internalPressedCallback != null)
                {					
                    if (soundUp != string.Empty)
                    {
                        MGSoundManager.instance.playSoundByName(soundUp, 1f);
                    }
                    else
                    {
                        MGSoundManager.instance.playGenericUIBtnUp();
                    }
                    
                    internalPressedCallback(interaction);
                }
            }
            
            ChangeState(false);
        }
        else if (interaction.currentPhase == MGUIInteraction.interactionPhase.upOutside
				 || interaction.currentPhase == MGUIInteraction.interactionPhase.downOutside)
        {
            ChangeState(false);
        }
    }

    public void ChangeState(bool pressed, bool force = false)
    {
        // Without force, a call on a disabled button or one that would not change the state is
        // ignored, so StateChangedCallback fires once per real change. ResetState forces a release
        // so the visuals and callback update even then.
        if (!force)
        {
            if (!enabled || Pressed == pressed)
            {
                return;
            }
		}

		Pressed = pressed;

		SetState(pressed);
        
		if (StateChangedCallback != null)
        {
            StateChangedCallback(pressed);
        }
    }

    protected virtual void SetState(bool pressed)
    {
        // Shows frame 1 while pressed and frame 0 otherwise. MGButtonColor replaces this with a
        // colour tint.
        setCurrentFrame(pressed ? 1 : 0);
    }
    
    public void ResetState()
    {
		ChangeState(false, true);
    }
    
	MGBaseObject _pulseGlowLayer;
	float _pulseSin = 0f;
	float _pulseSinF = 0f;
	float _pulseSinA = 0f;
	Color _pulseColor = Color.white;
	
	public void addPulseGlowEffect(float sinFreq, float strength, Color? inColor = null)
	{
		// The glow is a new sprite using the button's sprite name and texture, drawn with this
		// shader, parented to the button and offset by -5 on z. If the shader is missing, the call
		// only logs an error and no glow is added.
		Shader tShader = Shader.Find("Custom/MGBasic_VColor_TexAdd");
		
		if (tShader != null)
		{
			_pulseSinF = sinFreq;
			_pulseSinA = strength;
			
			if (inColor == null)
			{
				inColor = Color.white;
			}
			
			_pulseColor = inColor.Value;
			
			_pulseGlowLayer = createSprite(spriteData.spriteName);
			
			_pulseGlowLayer.GetComponent<Renderer>().sharedMaterial = new Material(tShader);
			_pulseGlowLayer.GetComponent<Renderer>().sharedMaterial.shader = tShader;
			_pulseGlowLayer.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", GetComponent<Renderer>().material.GetTexture("_MainTex"));
			
			_pulseGlowLayer.transform.parent = transform;
			_pulseGlowLayer.transform.position = transform.position + new Vector3(0, 0, -5);
		}
		else
		{
			Debug.LogError("@@@ ERROR: addPulseGlowEffect() > couldn't find the MG basic tex add shader, ignoring call");
		}
	}
	
	public override void Update()
	{
		base.Update();
		
		if (_pulseGlowLayer != null)
		{
			// The phase advances by sinFreq on each Update call. The colour factor swings between
			// 0 and strength, so a strength of 0.8 scales the colour between 0 and 0.8.
			_pulseSin += _pulseSinF;
			
			float pulseSinAdj = (Mathf.Sin(_pulseSin) + 1) / 2 * _pulseSinA;
			
			MGMeshUtil.setMeshColor(_pulseGlowLayer, _pulseColor * pulseSinAdj);
		}
	}
}
