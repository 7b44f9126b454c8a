/*
 * The main menu: the player's coins and buttons to play, to the daily rewards and to the cars.
 */
using UnityEngine;

public class UI_Screen_MainMenu : UI_Screen_Thumbdrift_Base
{
	protected override void createScreenArrangement()
	{
		base.createScreenArrangement();
		
		GE_Main.instance.hasVisitedMainMenu = true;
		
		MGTextField coins = createText(GE_GameSettings.numCoins.ToString(), MGTextField.hAlign.center, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, GE_Assets.instance.englishFont, 60);
		coins.y = topBorder - 150;
		
		MGButton play = createLabeledButtonSprite("PLAY", "gBtnMedWhite", handlePlay, string.Empty, 0);
		play.y = 100;
		
		MGButton daily = createSprite<MGButton>("gBtnMedWhite");
		daily.InitButton(typeof(UI_Screen_DailyRewards), string.Empty, 0);
		addButtonLabel(daily, "DAILY REWARDS");
		daily.y = -100;
		
		MGButton cars = createLabeledButtonSprite("CARS", "gBtnMedWhite", handleCars, string.Empty, 0);
		cars.y = -300;
	}
	
	void handlePlay(MGUIInteraction uii)
	{
		MGMenuSystem.instance.openUIScreen<UI_Screen_LevelSelect>();
	}
	
	void handleCars(MGUIInteraction uii)
	{
		GE_Main.instance.GoToCarSelect();
	}
}
