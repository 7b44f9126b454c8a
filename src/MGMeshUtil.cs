/*
 * Mesh helpers: tints a mesh's vertex colours and unloads unused meshes when cleanup is on.
 */
using UnityEngine;

public static class MGMeshUtil
{
	static bool _cleanupEnabled;
	
	public static void enableCleanup()
	{
		_cleanupEnabled = true;
	}
	
	public static void cleanupUnusedMeshes(GameObject inRoot)
	{
		if (_cleanupEnabled)
		{
			Resources.UnloadUnusedAssets();
		}
	}
	
	public static void setMeshColor(MGBaseObject inObj, Color inColor)
	{
		setMeshColor(inObj.GetComponent<MeshFilter>(), inColor);
	}
	
	public static void setMeshColor(MeshFilter inFilter, Color inColor)
	{
		if (inFilter == null)
		{
			return;
		}
		
		Color[] colors = inFilter.mesh.colors;
		
		for (int i = 0; i < colors.Length; i++)
		{
			colors[i] = inColor;
		}
	}
}
