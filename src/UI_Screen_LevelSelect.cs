/*
 * Lists the tracks with their distance records; a tap starts that track.
 */
using System;
using UnityEngine;

public class UI_Screen_LevelSelect : UI_Screen_Thumbdrift_Base
{
	protected override void createScreenArrangement()
	{
		base.createScreenArrangement();
		
		float y = topBorder - 250;
		
		foreach (DataTypes.Tracks track in Enum.GetValues(typeof(DataTypes.Tracks)))
		{
			string record = track == Data.Tracks.tutorial ? string.Empty : " " + Mathf.Round(GE_GameSettings.getDistanceRecord(track) / 10f) + "m";
			
			MGButton btn = createLabeledButtonSprite(track.ToString().ToUpper() + record, "gBtnMedWhite", handleTrack, string.Empty, (int)track);
			btn.y = y;
			y -= 180;
		}
		
		createBackBtn(false);
	}
	
	void handleTrack(MGUIInteraction uii)
	{
		GE_Main.instance.startLevel((DataTypes.Tracks)uii.intVal);
	}
}
