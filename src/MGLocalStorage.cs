/*
 * Saved values over PlayerPrefs, each key prefixed with the current save slot.
 */
using UnityEngine;

public static class MGLocalStorage
{
	static int _saveSlot = 1;
	
	static string slotKey(string inKey)
	{
		return "s" + _saveSlot + "_" + inKey;
	}
	
	public static void setSaveSlot(int inSlot)
	{
		_saveSlot = inSlot;
	}
	
	/// <summary>
	/// Reads the saved values afresh from storage.
	/// </summary>
	public static void precacheValueKeys()
	{
		PlayerPrefs.Reload();
	}
	
	public static int getInt(string inKey, int inDefault) { return PlayerPrefs.GetInt(slotKey(inKey), inDefault); }
	public static float getFloat(string inKey, float inDefault) { return PlayerPrefs.GetFloat(slotKey(inKey), inDefault); }
	public static string getString(string inKey, string inDefault) { return PlayerPrefs.GetString(slotKey(inKey), inDefault); }
	
	public static void setInt(string inKey, int inVal) { PlayerPrefs.SetInt(slotKey(inKey), inVal); }
	public static void setFloat(string inKey, float inVal) { PlayerPrefs.SetFloat(slotKey(inKey), inVal); }
	public static void setString(string inKey, string inVal) { PlayerPrefs.SetString(slotKey(inKey), inVal); }
}
