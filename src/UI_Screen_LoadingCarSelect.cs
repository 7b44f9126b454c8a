/*
 * Lists the cars: a tap selects an owned car, or buys a locked one when the coins allow.
 */
using UnityEngine;

public class UI_Screen_LoadingCarSelect : UI_Screen_Thumbdrift_Base
{
	protected override void createScreenArrangement()
	{
		base.createScreenArrangement();
		
		MGTextField coins = createText(GE_GameSettings.numCoins.ToString(), MGTextField.hAlign.center, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, GE_Assets.instance.englishFont, 60);
		coins.y = topBorder - 150;
		
		float y = topBorder - 320;
		
		for (int i = 0; i < Data.Cars.Length; i++)
		{
			DataTypes.Car car = Data.Cars[i];
			string state = car.id == GE_GameSettings.selectedCar ? "SELECTED" : (GE_GameSettings.isCarOwned(car.id) ? "OWNED" : GE_GameSettings.nextCarCost.ToString());
			
			MGButton btn = createLabeledButtonSprite(car.name.ToUpper() + " " + state, "gBtnMedWhite", handleCar, car.id, i);
			btn.y = y;
			y -= 180;
		}
		
		createBackBtn(false);
	}
	
	void handleCar(MGUIInteraction uii)
	{
		string id = uii.stringVal;
		
		if (!GE_GameSettings.isCarOwned(id))
		{
			int cost = GE_GameSettings.nextCarCost;
			
			if (GE_GameSettings.numCoins < cost)
			{
				return;
			}
			
			GE_GameSettings.spendCoins(cost);
			GE_Analytics.SpendCoins(cost, id);
			GE_GameSettings.unlockCar(id);
			GE_GameSettings.numCarsOwned++;
		}
		
		GE_GameSettings.selectedCar = id;
		
		closeScreen();
		createScreenArrangement();
	}
}
