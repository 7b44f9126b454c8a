/*
 * The end of a run: its distance, coins and the track's record, with replay, home and share.
 * Opened with "didShare" after sharing, it thanks the player.
 */
using UnityEngine;

public class UI_Screen_Gameover : UI_Screen_Thumbdrift_Base
{
	public override void init()
	{
		base.init();
		
		validInScreenNavTrail = false;
	}
	
	protected override void createScreenArrangement()
	{
		base.createScreenArrangement();
		
		GE_GameEngine engine = GE_GameEngine.instance;
		int distance = Mathf.RoundToInt(engine.getPlayerDist() / 10f);
		int record = Mathf.RoundToInt(GE_GameSettings.getDistanceRecord(engine.level) / 10f);
		
		MGTextField title = createText(engine.isNewRecord ? GE_CopyDeck.NewRecord : "GAME OVER", 72);
		title.y = topBorder - 200;
		
		createText("DISTANCE " + distance + "m", 48).y = title.y - 150;
		createText("COINS " + engine.getNumCoinsTotal(), 48).y = title.y - 250;
		createText("RECORD " + record + "m", 48).y = title.y - 350;
		
		if (screenData == "didShare")
		{
			createText("THANKS FOR SHARING!", 36).y = title.y - 450;
		}
		
		createLabeledButtonSprite("REPLAY", "gBtnMedWhite", handleReplay, string.Empty, 0).y = -150;
		createLabeledButtonSprite("HOME", "gBtnMedWhite", handleHome, string.Empty, 0).y = -330;
		createLabeledButtonSprite("SHARE", "gBtnMedWhite", handleShare, string.Empty, 0).y = -510;
	}
	
	void handleReplay(MGUIInteraction uii)
	{
		MGMenuSystem.instance.openUIScreen<UI_Screen_Gameplay>();
		GE_Main.instance.setIntro();
	}
	
	void handleHome(MGUIInteraction uii)
	{
		GE_Main.instance.closeGame();
	}
	
	void handleShare(MGUIInteraction uii)
	{
		Debug.Log("share: " + GE_GameSettings.shareTextString);
		MGMenuSystem.instance.openUIScreen<UI_Screen_DidShare>();
	}

}
