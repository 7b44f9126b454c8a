/*
 * Remote settings: a flat JSON object of key to value fetched from a URL. Each loaded key is
 * also kept in local storage (unless omitted), so a later run without the server can use it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

public class MGServerData : MonoBehaviour
{
	static MGServerData _instance;
	
	public static event Action<WWW> LoadFinished;
	
	public static List<string> omitKeysFromLocalStorage = new List<string>();
	
	Dictionary<string, string> _data = new Dictionary<string, string>();
	
	public static MGServerData instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("MGServerData").AddComponent<MGServerData>();
			}
			return _instance;
		}
	}
	
	public void loadData(string inURL)
	{
		StartCoroutine(load(new WWW(inURL)));
	}
	
	IEnumerator load(WWW www)
	{
		yield return www;
		
		if (www.error == null)
		{
			try
			{
				foreach (JsonProperty p in JsonDocument.Parse(www.text).RootElement.EnumerateObject())
				{
					_data[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
					
					if (!omitKeysFromLocalStorage.Contains(p.Name))
					{
						MGLocalStorage.setString("server_" + p.Name, _data[p.Name]);
					}
				}
			}
			catch (JsonException e)
			{
				Debug.LogError("server data is not a JSON object: " + e.Message);
			}
		}
		
		if (LoadFinished != null)
		{
			LoadFinished(www);
		}
	}
	
	/// <summary>
	/// The server's value; when it has none, the stored copy if useLocal is set, else inDefault.
	/// </summary>
	public string getString(string inKey, string inDefault, bool useLocal)
	{
		string val;
		
		if (_data.TryGetValue(inKey, out val))
		{
			return val;
		}
		
		return useLocal ? MGLocalStorage.getString("server_" + inKey, inDefault) : inDefault;
	}
	
	public int getInt(string inKey, int inDefault, bool useLocal)
	{
		int val;
		return int.TryParse(getString(inKey, string.Empty, useLocal), NumberStyles.Integer, CultureInfo.InvariantCulture, out val) ? val : inDefault;
	}
	
	public float getFloat(string inKey, float inDefault, bool useLocal)
	{
		float val;
		return float.TryParse(getString(inKey, string.Empty, useLocal), NumberStyles.Float, CultureInfo.InvariantCulture, out val) ? val : inDefault;
	}
	
	/// <summary>
	/// Compares dotted version numbers part by part (a missing part counts as 0): true when a is
	/// newer than b, or equal to it unless strictlyNewer is set.
	/// </summary>
	public static bool IsVersionNewerOrEqual(string a, string b, bool strictlyNewer)
	{
		string[] pa = a.Split('.');
		string[] pb = b.Split('.');
		
		for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
		{
			int va = 0, vb = 0;
			
			if (i < pa.Length) { int.TryParse(pa[i], out va); }
			if (i < pb.Length) { int.TryParse(pb[i], out vb); }
			
			if (va != vb)
			{
				return va > vb;
			}
		}
		
		return !strictlyNewer;
	}
}
