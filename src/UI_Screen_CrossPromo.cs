/*
 * Shows the cross-promotion image for two seconds, then opens the launch screen.
 */
using UnityEngine;

public class UI_Screen_CrossPromo : UI_Screen_Thumbdrift_Base
{
	float _timer;
	
	public override void init()
	{
		base.init();
		
		validInScreenNavTrail = false;
		_triggerMenuMusic = false;
	}
	
	protected override void createScreenArrangement()
	{
		createBG("uiCrossPromo");
	}
	
	public override void Update()
	{
		base.Update();
		
		_timer += MGTime.deltaTime;
		
		if (_timer > 2f)
		{
			MGMenuSystem.instance.openUIScreen<UI_Screen_Launch>();
		}
	}
}
