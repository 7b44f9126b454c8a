/*
 * The game's menu system: sets up the orthographic UI camera, one world unit a screen pixel,
 * with the UI audio listener.
 */
using UnityEngine;

public class UI_MenuSystem : MGMenuSystem
{
	public override void init()
	{
		GameObject camObj = new GameObject("uiCam");
		camObj.transform.SetParent(transform, false);
		camObj.transform.localPosition = new Vector3(0, 0, -1000);
		
		uiCam = camObj.AddComponent<Camera>();
		uiCam.orthographic = true;
		uiCam.orthographicSize = Screen.height / 2f;
		camObj.AddComponent<AudioListener>();
		
		base.init();
	}
}
