/*
 * Holds one sound's clip, audio source and volume settings, and advances a timed delay and a
 * volume fade each frame while their flags are set in currentRoutine. The flags are cleared as
 * each step finishes, so the routine stops on its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class MGSoundObj
{
    public string soundName = string.Empty; 
    public bool isLooping = false;

    public List<MGBaseObject> loopAttachments = new List<MGBaseObject>();

    public AudioClip aClip;
    public AudioSource aSource;

    public float oneShotTimer = 0f;
    public float minTimeBetweenOneShots = 0.02f;
	
	public float volume = 1f;
	public float targetVolume = 1f;
	public float fromVolume = 1f;
	public float fadeLength = 2f;
	
	public bool playAfterDelay = true;
	
	public SND_ROUTINE currentRoutine = SND_ROUTINE.none;
	
	public float fadeCurrent;
	public float currentDelay;
	
	public MGBaseObject soundCompleteCallbackObj;
	public string soundCompleteCallbackMethodName;
	
	/// <summary>
	/// Called each frame with the parent volume. The delay step returns early until it has run out,
	/// so a fade set at the same time does not start until the delay is over.
	/// </summary>
	public void runRoutine(float parentVolume)
	{
		if (currentRoutine == SND_ROUTINE.none)
		{
			return;
		}
		
		if ((currentRoutine & SND_ROUTINE.delay) == SND_ROUTINE.delay)
		{
			currentDelay -= MGTime.deltaTime;
			
			if (currentDelay <= 0)
			{
				// When the delay ends, the source either restarts from time zero at volume times
				// parentVolume or stops. The delay flag is then cleared so later calls skip this
				// step.
				if (playAfterDelay)
				{
					aSource.volume = volume * parentVolume;
					aSource.time = 0;
					aSource.Play();
				}
				else
				{
					aSource.Stop();
				}
				
				currentRoutine &= ~SND_ROUTINE.delay;
			}
			else
			{
				return;
			}
		}
		
		if ((currentRoutine & SND_ROUTINE.fade) == SND_ROUTINE.fade)
		{
			fadeCurrent += MGTime.deltaTime;
			
			// This is a linear fade. With fromVolume 1, targetVolume 0 and fadeLength 2, one
			// second in gives volume 0.5. If fadeCurrent is at or below zero, the volume is held
			// at fromVolume.
			if (fadeCurrent > 0)
			{
				volume = fromVolume + ((targetVolume - fromVolume) * (fadeCurrent / fadeLength));
			}
			else
			{
				volume = fromVolume;
			}
			
			aSource.volume = volume * parentVolume;
		
			if (fadeCurrent >= fadeLength)
			{
				currentRoutine &= ~SND_ROUTINE.fade;
			}
		}
	}
}
