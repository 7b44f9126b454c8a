/*
 * Plays sounds by name and the music loop, keeps the music and effects volumes, and runs each
 * sound's routine every frame with the volume of its kind.
 */
using System.Collections.Generic;
using UnityEngine;

public class MGSoundManager : MonoBehaviour
{
	static MGSoundManager _instance;
	
	public static string UI_OpenScreenSound = string.Empty;
	
	public Dictionary<string, MGSoundObj> sounds = new Dictionary<string, MGSoundObj>();
	public MGSoundObj music;
	public float musicVolume = 1f;
	public float sfxVolume = 1f;
	
	public static MGSoundManager instance
	{
		get { return _instance; }
	}
	
	public void init()
	{
		_instance = this;
	}
	
	MGSoundObj createSound(string inName)
	{
		MGSoundObj snd = new MGSoundObj();
		snd.soundName = inName;
		snd.aClip = Resources.Load<AudioClip>(inName);
		snd.aSource = gameObject.AddComponent<AudioSource>();
		snd.aSource.clip = snd.aClip;
		
		return snd;
	}
	
	public MGSoundObj playSoundByName(string inName, float inVolume)
	{
		if (inName == string.Empty)
		{
			return null;
		}
		
		MGSoundObj snd;
		
		if (!sounds.TryGetValue(inName, out snd))
		{
			snd = createSound(inName);
			sounds.Add(inName, snd);
		}
		
		snd.volume = inVolume;
		snd.aSource.volume = inVolume * sfxVolume;
		snd.aSource.time = 0;
		snd.aSource.Play();
		
		return snd;
	}
	
	public void playGenericUIBtnDown()
	{
		playSoundByName("UI_btnDown", 1f);
	}
	
	public void playGenericUIBtnUp()
	{
		playSoundByName("UI_btnUp", 1f);
	}
	
	/// <summary>
	/// Starts the named music; the same music already playing carries on.
	/// </summary>
	public void setMusic(string inName, bool inLoop)
	{
		if (music != null && music.soundName == inName && music.aSource.isPlaying)
		{
			return;
		}
		
		if (music != null)
		{
			music.aSource.Stop();
		}
		
		music = createSound(inName);
		music.isLooping = inLoop;
		music.aSource.loop = inLoop;
		music.aSource.volume = music.volume * musicVolume;
		music.aSource.Play();
	}
	
	public void ChangeMusicVolume(float inVolume)
	{
		musicVolume = inVolume;
		
		if (music != null)
		{
			music.aSource.volume = music.volume * musicVolume;
		}
	}
	
	public void ChangeVolume(float inVolume)
	{
		sfxVolume = inVolume;
		
		foreach (MGSoundObj snd in sounds.Values)
		{
			snd.aSource.volume = snd.volume * sfxVolume;
		}
	}
	
	void Update()
	{
		foreach (MGSoundObj snd in sounds.Values)
		{
			snd.runRoutine(sfxVolume);
		}
		
		if (music != null)
		{
			music.runRoutine(musicVolume);
		}
	}
}
