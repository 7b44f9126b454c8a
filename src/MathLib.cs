/*
 * Angle constants and conversions, and a float modulo.
 */
using UnityEngine;

public static class MathLib
{
	public const float R180 = Mathf.PI;
	
	public static float degreesToRadians(float inDegrees)
	{
		return inDegrees * Mathf.Deg2Rad;
	}
	
	public static float modFloat(float a, float b)
	{
		return a - b * (float)System.Math.Floor(a / b);
	}
}
