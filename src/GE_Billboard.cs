/*
 * Each LateUpdate, copies the camera's local yaw onto this object, zeroing pitch and roll to keep
 * it upright.
 */
using UnityEngine;
public class GE_Billboard : MonoBehaviour
{
	private void LateUpdate()
	{
		// Skips the frame while the engine instance or its camera is missing.
		if (GE_GameEngine.instance != null && GE_GameEngine.instance.gameCamera != null)
		{
			transform.localEulerAngles = new Vector3(0f, GE_GameEngine.instance.gameCamera.transform.localEulerAngles.y, 0f);
		}
	}
}
