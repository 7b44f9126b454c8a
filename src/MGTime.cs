/*
 * Frame times read once a frame: the scaled and unscaled step, and the step as a fraction of a
 * 25 or 50 per second rate for smoothing.
 */
using UnityEngine;

public static class MGTime
{
	public static float deltaTime;
	public static float deltaTimeUnscaled;
	public static float delta25;
	public static float delta50;
	
	public static void handleTime()
	{
		deltaTime = Time.deltaTime;
		deltaTimeUnscaled = Time.unscaledDeltaTime;
		delta25 = deltaTime * 25f;
		delta50 = deltaTime * 50f;
	}
}
