/*
 * Shows a loading image for a moment, then opens the follow-up screen.
 */
using System;

public class UI_Screen_Loading : UI_Screen_Thumbdrift_Base
{
	public static Type followUpScreen = typeof(UI_Screen_MainMenu);
	
	float _timer;
	
	public override void init()
	{
		base.init();
		
		validInScreenNavTrail = false;
		_triggerMenuMusic = false;
	}
	
	protected override void createScreenArrangement()
	{
		createSprite("gLoading");
	}
	
	public override void Update()
	{
		base.Update();
		
		_timer += MGTime.deltaTime;
		
		if (_timer > 0.5f)
		{
			MGMenuSystem.instance.openUIScreen(followUpScreen);
		}
	}
}
