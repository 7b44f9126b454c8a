/*
 * Shows a tap-to-continue prompt; every touch release opens the game-over screen with "didShare",
 * whatever the base handler returns, and passes that result back.
 */
using UnityEngine;

public class UI_Screen_DidShare : UI_Screen_Thumbdrift_Base
{
	MGTextField _tsfxLabel;
	
	public UI_Screen_DidShare() {}
	
	protected override void createScreenArrangement()
	{
		MGBaseObject tapLabel = createSprite("gTapToContinue");
		tapLabel.y = bottomBorder + tapLabel.h2 + 50;
	}
	
	public override bool handleUp(int tID, Vector3 tPosition)
	{
		bool didTouch = base.handleUp(tID, tPosition);
		
		MGMenuSystem.instance.openUIScreen<UI_Screen_Gameover>("didShare");
		
		return didTouch;
	}
	
	public override void Update()
	{
		base.Update();
	}
}
