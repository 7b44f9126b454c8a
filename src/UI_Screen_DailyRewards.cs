/*
 * Lists five day rows of coin rewards under a header, lighting each row whose day threshold the
 * player has reached, and records a daily check-in while the screen is built. addDayRow stacks
 * rows downward through _yStack. First-time players get an onward button to the main menu;
 * returning players get a back button.
 */
using UnityEngine;

public class UI_Screen_DailyRewards : UI_Screen_Thumbdrift_Base
{
	/// <summary>
	/// Y position of the next row; each addDayRow moves it down by the row height plus 6.
	/// </summary>
	float _yStack;
	
	public UI_Screen_DailyRewards () {}

	protected override void createScreenArrangement()
	{
		base.createScreenArrangement();
		
		MGTextField header = createText("Come back each day for rewards!", MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 42, rightBorder);
		header.y = topBorder - 250;
		
		_yStack = header.y - header.h2 - 175;
		
		// Read before updateDailyRewardsCheckin, so the rows use the day count from before this
		// check-in.
		int daysSinceLastPlayed = GE_GameSettings.GetDaysSinceLastPlayed();
	
		// Set the timer for reward!
		GE_GameSettings.updateDailyRewardsCheckin();
		GE_Main.instance.checkinUpdateSequenceEnabled = true;
		
		// Each row shows the next day's reward: the Day1 row shows dailyRewardDay2 coins and
		// lights at 2 or more days. With daysSinceLastPlayed = 3, the first two rows are lit and
		// the other three are dark.
		addDayRow( GE_CopyDeck.DailyRewardsDay1Title, GE_CopyDeck.DailyRewardsDay1Copy, GE_GameSettings.dailyRewardDay2, (daysSinceLastPlayed >= 2) );
		addDayRow( GE_CopyDeck.DailyRewardsDay2Title, GE_CopyDeck.DailyRewardsDay2Copy, GE_GameSettings.dailyRewardDay3, (daysSinceLastPlayed >= 3) );
		addDayRow( GE_CopyDeck.DailyRewardsDay3Title, GE_CopyDeck.DailyRewardsDay3Copy, GE_GameSettings.dailyRewardDay4, (daysSinceLastPlayed >= 4) );
		addDayRow( GE_CopyDeck.DailyRewardsDay4Title, GE_CopyDeck.DailyRewardsDay4Copy, GE_GameSettings.dailyRewardDay5, (daysSinceLastPlayed >= 5) );
		addDayRow( GE_CopyDeck.DailyRewardsDay5Title, GE_CopyDeck.DailyRewardsDay5Copy, GE_GameSettings.dailyRewardDay6, (daysSinceLastPlayed >= 6) );
	
		// if first time, just have a "next" button
		if(!GE_Main.instance.hasVisitedMainMenu)
		{
			MGTextField okBtn = createText("COOL! ONWARD!", MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.currentFont);
			okBtn.rz = 0;
			okBtn.y = bottomBorder + okBtn.h2 + 100;
			
			setObjectInteraction(okBtn, handleOnward, MGUIInteraction.interactionPhase.up, 3.0f);
		}
		else
		{
			createBackBtn(false);
		}
	}
	
	void handleOnward( MGUIInteraction uii )
	{
		MGMenuSystem.instance.openUIScreen<UI_Screen_MainMenu>();
	}
	
	/// <summary>
	/// A lit row gets a gold bar with black text; an unlit row keeps a dark grey bar, a gold title
	/// and white copy. The coin count is raised by the slant's height at the right border so it
	/// follows the tilted bar.
	/// </summary>
	void addDayRow( string dayTitleCopy, string descCopy, int numCoins, bool lit )
	{
		Color barColor = GE_Assets.instance.color_UI_darkGrey;
		Color descColor = Color.white;
		Color coinColor = Color.white;
		Color headerColor = GE_Assets.instance.color_UI_gold;
		
		if(lit)
		{
			descColor = Color.black;
			coinColor = Color.black;
			headerColor = Color.black;
			barColor = GE_Assets.instance.color_UI_gold;
		}

		int dayTitleCopySize = 30;
		int descCopySize = 30;
		
		MGBaseObject bgBar = addHorizontalSlamItem("gDailyRow", new Vector3(0, _yStack, 0), -1, 1, false);
		bgBar.setMeshColor(barColor);
		
		MGTextField dayTitle = createText(dayTitleCopy, MGTextField.hAlign.left, MGTextField.vAlign.center, headerColor, null, dayTitleCopySize, 0);
		dayTitle.x = leftBorder + 80;
		dayTitle.y = _yStack - dayTitle.h2 - 20;
		dayTitle.z -= 50;
		
		MGTextField desc = createText(descCopy, MGTextField.hAlign.left, MGTextField.vAlign.center, descColor, null, descCopySize, 0);
		desc.x = leftBorder + 80;
		desc.y = dayTitle.y - dayTitle.h2 - desc.h2;
		desc.z -= 50;
		
		MGTextField coinCount = createText(numCoins.ToString(), MGTextField.hAlign.center, MGTextField.vAlign.center, coinColor, GE_Assets.instance.englishFont, 60, 0);
		coinCount.x = rightBorder - coinCount.w2 - 80;
		coinCount.y = _yStack + (slantForward * rightBorder).y - 15;
		coinCount.z -= 50;
		
		MGBaseObject coinIcon = createSprite("gCoinIcon");
		coinIcon.setCurrentFrame(1);
		coinIcon.s = .45f;
		coinIcon.x = coinCount.x - coinCount.w2 - coinIcon.w2 - 20;
		coinIcon.y = dayTitle.y + 80;
		
		_yStack -= bgBar.h + 6;
	}
	
	public override void Update()
	{
		base.Update();
	}
}
