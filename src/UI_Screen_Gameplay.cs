using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
#if MG_REPLAY_KIT
using SGCoreNative;
#endif
public class UI_Screen_Gameplay : UI_Screen_Thumbdrift_Base  {

	static UI_Screen_Gameplay _instance = null;
	
	bool _mainHUDActive = false;
	public float steerVal;
	public bool brakeActive = false;
	public bool accelActive = false;
	public bool leftActive = false;
	public bool rightActive = false;
	public bool boostActive = false;
	
	MGTextField _coins = null;
	MGTextField _distance = null;
	MGTextField _newRecord = null;
	bool _displayedNewRecord = false;
	float _newRecordTimer = 0.0f;
	MGTextField _mphDisplay = null;
	
	Vector3 _thumbPosition = new Vector3(200.0f, 0.0f, 0.0f);
	MGTextField _tutorialMainHeading = null;
	MGTextField _tutorialSubHeading = null;
	MGTextField _tutorialDragHint = null;
	MGBaseObject _tutorialContainer = null;
	Transform _tutorialThumb = null;
	Transform _tutorialNib = null;
	
	MGTextField _comboDisplay = null;
	int _displayedComboVal = 0;
	
	float _steerTP = 0.0f;
	float _swipeSin = 0.0f;
	
	List<MGBaseObject> _missionPassedItems = new List<MGBaseObject>();
	List<MGBaseObject> _distanceBonusItems = new List<MGBaseObject>();
	List<MGBaseObject> _missionPreviewItems = new List<MGBaseObject>();
	
	float _missionPassNotificationTimer = 0.0f;
	float _distanceBonusNotificationTimer = 0.0f;

	MGTextField _carQuote = null;
	MGTextField _carQuoteSource = null;
	float _quoteTimer = 0.0f;
	
	public MGBaseObject restoreFocusCountInTimer = null;

	MGBaseObject btnShareVid = null;
	
	public MGTextField _offlineModeText = null;

	public MGButton pauseGraphic;
	public MGButton btnHome;

	public override void init()
	{
		_instance = this;
		base.init();
		
		validInScreenNavTrail = false;
		_triggerMenuMusic = false;
		
		_handleBackButton = true;
	}
	
	public static UI_Screen_Gameplay instance
	{
		get
		{
			return _instance;
		}
	}
	 
	MGBaseObject _ammoParticleCache = null;
	float _particleCacheTimer = 0.0f;
	protected override void createScreenArrangement ()
	{
		
		_useBG = false;
		base.createScreenArrangement();
		
		_mainHUDActive = false;
		
		_ammoParticleCache = createSprite("gAmmoImpact");
		MGMeshUtil.setMeshColor(_ammoParticleCache, new Color(1.0f, 1.0f, 1.0f, 0.001f));
		resetAnimationData();
		
		foreach(MGBaseObject item in _distanceBonusItems)
		{
			if(item != null) 
			{
				item.destruct();
			}
		}
		
		_distanceBonusItems.Clear();
		
		foreach(MGBaseObject item in _missionPassedItems)
		{
			if(item != null)
			{
				item.destruct();
			}
		}
		
		_missionPassedItems.Clear();
		
		if(GE_GameEngine.instance.doMissions && GE_GameSettings.missionAvailable &&
			GE_GameEngine.instance.engineMode != GE_GameEngine.eEngineMode.menu)
		{
			generateMissionOverlay();
		}
		
		generateReplayKit();

		// Force immediate destruct of notification overlays so they don't show after a "Replay" or "Continue" 
		// all notification directives are queued by this point
		foreach(MGBaseObject item in _missionPassedItems)
		{
			if(item != null)
			{
				item.destruct();
			}
		}

		_missionPassedItems.Clear();
	}
	
	void handleTrailerTest(MGUIInteraction uii)
	{
		if(uii.currentPhase == MGUIInteraction.interactionPhase.up)
		{
			closeScreen();
			gameObject.SetActive(false);
		}
	}
	
	void handleInvincibleToggle(MGUIInteraction uii)
	{
		if(uii.currentPhase == MGUIInteraction.interactionPhase.up)
		{
			GE_GameEngine.instance.activeCar.invincible = !GE_GameEngine.instance.activeCar.invincible;
			uii.parentObj.GetComponent<MeshRenderer>().enabled = GE_GameEngine.instance.activeCar.invincible;
		}
	}
	
	void handleTrailerCam(MGUIInteraction uii)
	{
		if(uii.currentPhase == MGUIInteraction.interactionPhase.up)
		{
			GE_GameEngine.instance.cameraMode++;
		}
	}

	public void showCarQuote() {
		_quoteTimer = 0f;
		if (_carQuote != null) _carQuote.destruct();
		if (_carQuoteSource != null) _carQuoteSource.destruct();
		
		if(DTranslation.language == SystemLanguage.English)
		{
			DataTypes.Quote quote = GE_CopyDeck.randomCarQuote;	
			
			if(quote != null)
			{
				_carQuote = createText("\"" + quote.quote + "\"", MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, null, 44, rightBorder * 1.45f);
				_carQuoteSource = createText(quote.who.Length > 0 ? " - " + quote.who : string.Empty, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, null, 56, rightBorder * 1.5f);
				
				_carQuote.y = topBorder * 0.75f;
				_carQuoteSource.y = _carQuote.y - _carQuote.h2 - _carQuoteSource.h2 - 30f;
			}
		}
		else
		{
			Debug.LogWarning("Language not set to en. Quote not parsed.");
		}
	}
	
	void generateMainHUD()
	{
		if(_mainHUDActive) return;
		_mainHUDActive = true;

		
		createBackBtn(false);
		
		
		
		
		
		_distance = createText("0" + Mathf.Round(GE_GameEngine.instance.getPlayerDist() / 10.0f).ToString(), MGTextField.hAlign.right, MGTextField.vAlign.center, Color.white, GE_Assets.instance.englishFont, 80);
		_distance.x = rightBorder - 32f;
		_distance.y = topBorder - _distance.h2 - 30f;
		if(GE_GameEngine.instance.currentLevel.fixedTrack)
		{
			_distance.visible = false;
			_distance.y += 108f;
		}
		else
		{
			Shadow shadow = _distance.gameObject.AddComponent<Shadow>();
			shadow.effectColor = new Color(0.0f, 0.0f, 0.0f, 0.5f);
			shadow.effectDistance = new Vector2(2.5f, -4f);
		}
		
		MGBaseObject coinIcon = createSprite("gCoinIcon");
		coinIcon.s = 0.66f;
		coinIcon.x = rightBorder - coinIcon.w2 - 29f;
		coinIcon.y = _distance.y - _distance.h2 - coinIcon.h2 - 25f;
		
		_coins = createText("0", MGTextField.hAlign.right, MGTextField.vAlign.center, Color.white, GE_Assets.instance.englishFont, 42);
		_coins.x = coinIcon.x - coinIcon.w2 - 14f;
		_coins.y = coinIcon.y;
		
		Shadow coinsShadow = _coins.gameObject.AddComponent<Shadow>();
		coinsShadow.effectColor = new Color(0.0f, 0.0f, 0.0f, 0.5f);
		coinsShadow.effectDistance = new Vector2(2.5f, -4f);
		
		_comboDisplay = createText("+123456789", MGTextField.hAlign.right, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, GE_Assets.instance.comboFont, 64);
		_comboDisplay.x = rightBorder + 1000.0f;
		_comboDisplay.y = _coins.y - _coins.h2 - _comboDisplay.h2;
		
		_displayedNewRecord = false;
		
		_offlineModeText = createText(GE_CopyDeck.OfflineMode, MGTextField.hAlign.center, MGTextField.vAlign.center, null, GE_Assets.instance.currentFont, 28);
		_offlineModeText.transform.rotation = Quaternion.identity;
		_offlineModeText.y = topBorder - _offlineModeText.h2 - 10f;
		if(!GE_GameSettings.canGetCoins) 
		{ 
			StartCoroutine(HideOfflineMode()); 
		}
		else 
		{
			_offlineModeText.visible = false;
		}
		
		_backBtn.gameObject.SetActive(true);
	}
	
	public void showOfflineModeText(string text)
	{
		if(_offlineModeText != null && _offlineModeText.uText != null)
		{
			_offlineModeText.uText.text = text;
			_offlineModeText.visible = true;
			StartCoroutine(HideOfflineMode());
		}
	}
	
	IEnumerator HideOfflineMode()
	{
		yield return new WaitForSeconds(5.0f);
		_offlineModeText.visible = false;
		yield return null;
	}
	
	void generateReplayKit()
	{
		if (MGReplaySystem.isAvailable && GE_Main.instance.currentLevel != Data.Tracks.tutorial) {
			if (btnShareVid != null) { btnShareVid.destruct(); }
			btnShareVid = createButtonSprite(MGReplaySystem.IsRecording() ? "gIconReplaykitOn" : "gIconReplaykit", handleStartReplayRecord, string.Empty, -1, 1.25f);
			btnShareVid.s = MGDeviceData.isTablet ? 1.0f : 0.75f;
			btnShareVid.x = rightBorder - (btnShareVid.w2 * 1.25f);
			btnShareVid.y = bottomBorder + (btnShareVid.h2 * 1.25f);
		}
	}
	
	void handleStartReplayRecord(MGUIInteraction uii) {
		if (MGReplaySystem.IsRecording()) {
			uii.parentObj.swapSpriteDataByName("gIconReplaykit");
			StartCoroutine(RecordingWiggle(uii, MGReplaySystem.DiscardRecording));
		} else {
			uii.parentObj.swapSpriteDataByName("gIconReplaykitOn");
			StartCoroutine(RecordingWiggle(uii, MGReplaySystem.StartRecording));
		}
	}
	
	IEnumerator RecordingWiggle (MGUIInteraction uii, System.Action ActionAfterWiggle)
	{
		var t = uii.parentObj.transform;
		var eulerAngles = t.localEulerAngles;
		var scale = t.localScale;
		var animationRate = 55.0f;
		var animationTime = 0.5f;

		while (animationTime > 0.0f) {
			var sineCurve = Mathf.Sin(animationRate);
			scale.x = 0.75f + Mathf.Clamp01(sineCurve) * 0.6f;
			scale.y = 0.75f + Mathf.Clamp01(sineCurve) * 0.6f;
			t.localScale = scale;
			animationRate += 12.5f * MGTime.deltaTime;
			animationTime -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
			if (scale.x > 0.75f) {
				eulerAngles.z = Mathf.Sin((animationRate) * 4.0f) * 10.0f;
				t.localEulerAngles = eulerAngles;
			} else {
				eulerAngles.z = 0.0f;
				t.localEulerAngles = eulerAngles;
			}
		}
		
		ActionAfterWiggle();
		yield return null;
	}
	
	IEnumerator CheckRecordingUnderway(MGBaseObject btn) {
		if(MGReplaySystem.isAvailable)
		{
			yield return new WaitForSeconds(1.0f);
			if (btn != null) {
				btn.swapSpriteDataByName(MGReplaySystem.IsRecording() ? "gIconReplaykitOn" : "gIconReplaykit");
			}
			yield return new WaitForSeconds(4.0f);
			if (btn != null) { btn.visible = false; }
			yield return null;
		}
	}
	
	void generateMissionOverlay()
	{
		_hSlamIntroStack = -1;
		_mainHUDActive = false;
		
		foreach(MGBaseObject item in _missionPreviewItems)
		{
			item.destruct();
		}
		
		_missionPreviewItems.Clear();
		
		MGBaseObject sqBg = addHorizontalSlamItem("g256Square", new Vector3(0.0f, topBorder, 25.0f), -1.0f, 1.0f, false);
		MGMeshUtil.setMeshColor(sqBg, new Color(0.0f, 0.0f, 0.0f, 0.5f));
		sqBg.sx = rightBorder * 2.0f / 256.0f * 2.0f;
		sqBg.sy = 2.0f;
		sqBg.lx = -65.0f;		// 20, gem shop slant a little off for now.
		sqBg.ly = 735.0f;
		
		_missionPreviewItems.Add(sqBg);
		
		MGBaseObject sqBg2 = addHorizontalSlamItem("g256Square", new Vector3(0.0f, topBorder + 80.0f, 25.0f), -1.0f, 1.0f, false);
		MGMeshUtil.setMeshColor(sqBg2, new Color(0.0f, 0.0f, 0.0f, 0.35f));
		sqBg2.sx = rightBorder * 2.0f / 256.0f * 2.0f;
		sqBg2.sy = 1.0f;
		sqBg2.lx = -65.0f;
		sqBg2.ly = 815.0f;
		
		_missionPreviewItems.Add(sqBg2);
		
		MGTextField missionText = createText(GE_CopyDeck.Mission + " " + GE_GameSettings.getMissionNum(), MGTextField.hAlign.center, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, null, 32);
		missionText.x = leftBorder + missionText.w2 + 20f;
		missionText.y = topBorder - missionText.h2 - 25f;
		_missionPreviewItems.Add(missionText);
		
		MGTextField descText = createText(GE_GameSettings.getCurrentMission().getDescription(), MGTextField.hAlign.left, MGTextField.vAlign.center, null, null, 36, rightBorder * 1.45f);
		descText.transform.position = new Vector3(0.0f, topBorder - 110f, 25.0f) - (slantForward * (rightBorder - 20));
		_missionPreviewItems.Add(descText);
		
		MGTextField rewardText = createText(GE_CopyDeck.Reward, MGTextField.hAlign.center, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, null, 24);
		rewardText.x = rightBorder / 2.0f;
		rewardText.y = topBorder - rewardText.h2 - 30f;
		_missionPreviewItems.Add(rewardText);
		
		MGTextField rewardText2 = createText(GE_GameSettings.getCurrentMission().getReward().ToString(), MGTextField.hAlign.center, MGTextField.vAlign.center, null, GE_Assets.instance.englishFont, 64);
		rewardText2.x = rewardText.x;
		rewardText2.y = rewardText.y - rewardText.h2 - rewardText2.h2 + 8f;
		_missionPreviewItems.Add(rewardText2);
		
		MGBaseObject coinIcon = createSprite("gCoinIcon");
		coinIcon.s = 0.5f;
		coinIcon.transform.position = rewardText2.transform.position - (slantForward * ((rewardText2.w2 + coinIcon.w2) + 10f));
		_missionPreviewItems.Add(coinIcon);
		
		Debug.Log("GE_GameSettings.currentMissionAttempts: " + GE_GameSettings.currentMissionAttempts +
			" GE_GameSettings.numCoins: " + GE_GameSettings.numCoins +
			" GE_GameSettings.missionSkipCost: " + GE_GameSettings.missionSkipCost);
		
		// if mission attempted more than 5 times. and player can afford to skip. put a coin price to skipping.
		if(GE_GameSettings.currentMissionAttempts > 5 &&
			GE_GameSettings.numCoins >= GE_GameSettings.missionSkipCost)
		{
			MGButton missionBtn = createLabeledButtonSprite("  " + GE_CopyDeck.SkipMission + ": " + GE_GameSettings.missionSkipCost, "gBtnMedBlack", handleSkip, string.Empty, -1, 1.5f);
			MGMeshUtil.setMeshColor(missionBtn, new Color(0.0f, 0.0f, 0.0f, 0.0f));
			changeTargetFadeColorOnObj(missionBtn.label, GE_Assets.instance.color_UI_gold);
			
			missionBtn.label.lz -= 25;
			// y can be offset by viewport height.
			// 4:3 > 1.33, 1:1 > 1.0, 16:9 > 1.77
			float viewportModX = 1.7777777778f / (topBorder / rightBorder);
			missionBtn.y = (topBorder - missionBtn.h2 - 95f + (75f * (viewportModX - 1.0f)));
			
			missionBtn.label.s *= 0.8f;
			missionBtn.label.transform.position += (slantForward * 10f);
			
			_missionPreviewItems.Add(missionBtn);
			
			MGBaseObject coinIcon2 = createSprite("gCoinIcon");
			coinIcon2.s = 0.4f;
			_missionPreviewItems.Add(coinIcon2);
			
			missionBtn.s = 0.66f;
			missionBtn.x = rightBorder - missionBtn.w2;
			coinIcon2.transform.position = missionBtn.transform.position - (slantForward * (missionBtn.w2 - (coinIcon.w2 + 5f)));
			coinIcon2.z -= 50;
		}
		
		GE_GameSettings.currentMissionAttempts++;
	}
	
	void handleSkip(MGUIInteraction uii = null)
	{	
		if(uii != null)
		{
			GE_GameSettings.spendCoins(GE_GameSettings.missionSkipCost);
			GE_Analytics.SpendCoins(GE_GameSettings.missionSkipCost, "Skip Mission");
			GE_GameSettings.skipMission();

			if(GE_GameSettings.missionAvailable)
			{
				generateMissionOverlay();
			}
			
			generateReplayKit();
		}
	}
	
	public void setSpeedDisplay(float inMPH)
	{
		if(_mphDisplay == null)
		{
			_mphDisplay = createText(Mathf.Round(inMPH).ToString(), MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.englishFont, 32);
			_mphDisplay.y = topBorder - _mphDisplay.h2 - 10f;
		}
		else
		{
			_mphDisplay.setString(Mathf.Round(inMPH).ToString());
		}
	}
	
	public override bool handleDown (int tID, Vector3 tPosition)
	{
		bool ok = base.handleDown(tID, tPosition);
		if(!ok)
		{
			if(_missionPreviewItems.Count > 0)
			{
				foreach(MGBaseObject item in _missionPreviewItems)
				{
					item.destruct();
				}
				
				_missionPreviewItems.Clear();
				generateMainHUD();
			}

			GE_GameEngine.instance.setFirstTouch();
			
			if(GE_GameEngine.instance.followRagdollOnDeath)
			{
                if (GE_GameEngine.instance.ragdoll != null || GE_GameEngine.instance.altRagdollCamFocus != null)
                    GE_GameEngine.instance.InterruptRagdollCam();
			}

			if (MGReplaySystem.isAvailable) {
				StartCoroutine(CheckRecordingUnderway(btnShareVid));
			}
		}
		
		return ok;
	}

	protected override void handleBack (MGUIInteraction uii = null)
	{
		if(uii != null && uii.currentPhase == MGUIInteraction.interactionPhase.up || _handleBackButton)
		{
			if(GE_Main.instance.currentLevel == Data.Tracks.tutorial)
			{
				GE_Analytics.QuitTutorial(GE_GameEngine.instance.totalLevelSeconds);
				GE_GameEngine.instance.ExitToMenu(null);
			}
			else
			{
				GE_GameEngine.instance.pauseGame(null);
			}
		}
	}
	
	public void showDistanceBonus(int dist, int numCoinBonus)
	{
		foreach(MGBaseObject item in _distanceBonusItems)
		{
			item.destruct();
		}
		
		_distanceBonusItems.Clear();
		
		MGBaseObject sqBg = addHorizontalSlamItem("g256Square", new Vector3(0.0f, topBorder - 75.0f, -100.0f), 0.0f, 1.0f, false);
		MGMeshUtil.setMeshColor(sqBg, new Color(0.0f, 0.0f, 0.0f, 0.35f));
		sqBg.sx = rightBorder * 2.0f / 256.0f * 2.0f;
		sqBg.sy = 1.3f;
		_distanceBonusItems.Add(sqBg);
		
		MGBaseObject coinIcon = createSprite("gCoinIcon");
		coinIcon.s = 0.5f;
		coinIcon.x = leftBorder + coinIcon.w2 + 30f;
		coinIcon.y = topBorder - coinIcon.h2 - 200f;
		coinIcon.z -= 150 + 25;
		_distanceBonusItems.Add(coinIcon);
		
		MGTextField coinText = createText("+" + numCoinBonus, MGTextField.hAlign.center, MGTextField.vAlign.center, null, GE_Assets.instance.englishFont, 64);
		coinText.transform.position = coinIcon.transform.position + (slantForward * (coinIcon.w2 + coinText.w2 + 10f));
		coinText.z -= 150;
		_distanceBonusItems.Add(coinText);
		
		MGTextField labelText = createText(GE_CopyDeck.DistanceBonus, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 36);
		labelText.transform.position = coinText.transform.position + (slantForward * (coinText.w2 + labelText.w2 + 25));
		labelText.y += labelText.h2 - 20;
		labelText.z -= 150;
		_distanceBonusItems.Add(labelText);
		
		_distanceBonusNotificationTimer = 3.0f;
	}
	
	public void showMissionPassed(GE_MissionItem missionItem)
	{
		foreach(MGBaseObject item in _missionPassedItems)
		{
			item.destruct();
		}
		
		_missionPassedItems.Clear();
		
		MGBaseObject sqBg = addHorizontalSlamItem("g256Square", new Vector3(0.0f, topBorder + 25.0f, -100f), 0.0f, 1.0f, false);
		MGMeshUtil.setMeshColor(sqBg, new Color(0.0f, 0.0f, 0.0f, 0.35f));
		sqBg.sx = rightBorder * 2.0f / 256.0f * 2.0f;
		sqBg.sy = 1.3f;
		_missionPassedItems.Add(sqBg);
		
		MGBaseObject coinIcon = createSprite("gCoinIcon");
		coinIcon.s = 0.5f;
		coinIcon.x = leftBorder + coinIcon.w2 + 30f;
		coinIcon.y = topBorder - coinIcon.h2 - 100f;
		coinIcon.z -= 150 + 25;
		_missionPassedItems.Add(coinIcon);
		
		MGTextField coinText = createText("+" + missionItem.getReward(), MGTextField.hAlign.center, MGTextField.vAlign.center, null, GE_Assets.instance.englishFont, 64);
		coinText.transform.position = coinIcon.transform.position + (slantForward * (coinIcon.w2 + coinText.w2 + 10f));
		coinText.z -= 150;
		_missionPassedItems.Add(coinText);
		
		MGTextField labelText = createText(GE_CopyDeck.Mission + " " + missionItem.missionNum, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 28);
		labelText.transform.position = coinText.transform.position + (slantForward * (coinText.w2 + labelText.w2 + 25));
		labelText.y += labelText.h2 + 5f;
		labelText.z -= 150;
		_missionPassedItems.Add(labelText);
		
		MGTextField passedText = createText(GE_CopyDeck.Complete + "!", MGTextField.hAlign.center, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, null, 28);
		passedText.transform.position = coinText.transform.position + (slantForward * (coinText.w2 + passedText.w2 + 25));
		passedText.y -= passedText.h2 - 5f;
		passedText.z -= 150;
		_missionPassedItems.Add(passedText);
		
		_missionPassNotificationTimer = 3.0f;
	}
	
	public void showCoinCombo(int inComboVal)
	{
		if(_coins != null)
		{
			if(_comboDisplay == null)
			{
				_comboDisplay = createText("+" + inComboVal, MGTextField.hAlign.right, MGTextField.vAlign.center, GE_Assets.instance.color_UI_gold, GE_Assets.instance.englishFont, 72);
				_comboDisplay.x = _coins.x - _coins.w - _coins.w2;
				_comboDisplay.y = _coins.y - _coins.h - _comboDisplay.h;
			}
			if(_displayedComboVal != inComboVal || _comboDisplay.currentString == string.Empty)
			{
				_comboDisplay.setString("+" + inComboVal);
				_comboDisplay.x = _coins.x - _coins.w - _coins.w2;
				_comboDisplay.setColor(Color.white);
				_comboDisplay.s = 1.0f;
				
				_displayedComboVal = inComboVal;
			}
		}
	}
	
	public void resetDistance()
	{
		_distance.setString("0");
	}
	
	public void setThumbPosition(Vector3 inPosition)
	{
		_thumbPosition = inPosition;
	}
	
	public void tutorialWon()
	{
		if(_tutorialMainHeading != null)
		{
			_tutorialMainHeading.setString(GE_CopyDeck.TrainingComplete);
		}
	}

	public override void Update ()
	{	
		base.Update ();
		
		_quoteTimer += MGTime.deltaTime;
		_particleCacheTimer += MGTime.deltaTime;
		
		if (_ammoParticleCache != null) {
			if (_particleCacheTimer > 3.0f) { _ammoParticleCache.destruct(); }
		}

		if(_carQuote != null)
		{
			if(_quoteTimer > 5f || GE_GameEngine.instance.activeCar == null || GE_GameEngine.instance.activeCar.z > 0)
			{
				_carQuote.destruct();
				
				if(_carQuoteSource != null)
				{
					_carQuoteSource.destruct();
					generateMainHUD();
				}
			}
		}
		else if(_carQuote == null && _missionPreviewItems != null && _missionPreviewItems.Count == 0)
		{
			generateMainHUD();
		}

		if(_comboDisplay != null)
		{
			_comboDisplay.s += (0.75f - _comboDisplay.s ) * 0.25f;
			_comboDisplay.setColor(_comboDisplay.currentColor + (GE_Assets.instance.color_UI_gold - _comboDisplay.currentColor) * 0.5f);
			if(GE_GameEngine.instance.comboTimer < 0f)
			{
				_comboDisplay.setString(string.Empty);
			}
		}
		
		bool shouldDestructNotifs = false;
		
		if(_mphDisplay != null) _mphDisplay.gameObject.SetActive(true);
		
		if(_distanceBonusItems.Count > 0)
		{
			if(_mphDisplay != null) _mphDisplay.gameObject.SetActive(false);
			
			_distanceBonusNotificationTimer -= MGTime.deltaTime;
			if(_distanceBonusNotificationTimer < 0.0f)
			{
				foreach(MGBaseObject item in _distanceBonusItems)
				{
					if(item != null) {
  						item.s *= 0.5f;
						if(item.s < 0.1f)
						{
							shouldDestructNotifs = true;
						}
					} else {
						Debug.LogWarning("@@@ null obj, fix here");
					}
				}
			}
			
			if(shouldDestructNotifs)
			{
				foreach(MGBaseObject itemx in _distanceBonusItems)
				{
					itemx.destruct();
				}
				
				_distanceBonusItems.Clear();
			}
		}
		
		shouldDestructNotifs = false;
		
		if(_missionPassedItems.Count > 0)
		{
			if(_mphDisplay != null) _mphDisplay.gameObject.SetActive(false);
			
			_missionPassNotificationTimer -= MGTime.deltaTime;
			if(_missionPassNotificationTimer < 0.0f)
			{
				foreach(MGBaseObject item in _missionPassedItems)
				{
					if(item != null) {
  						item.s *= 0.5f;
						if(item.s < 0.1f)
						{
							shouldDestructNotifs = true;
						}
					} else {
						Debug.LogWarning("@@@ null obj, fix here");
					}
				}
			}
			
			if(shouldDestructNotifs)
			{
				foreach(MGBaseObject itemx in _missionPassedItems)
				{
					itemx.destruct();
				}
				
				_missionPassedItems.Clear();
			}
		}
		
		if (GE_GameEngine.instance != null)
		{
			if(GE_GameEngine.instance.isTutorial)
			{						
				GE_GameEngine.instance.skipFirstTouch();
				
				if(GE_GameEngine.instance.tutorialPhase < 2)
				{
					if(_tutorialContainer == null)
					{
						_tutorialContainer = createObj(GE_Assets.instance.tutorialFinger);
						_tutorialContainer.LPZ();
						_tutorialContainer.LRI();
						_tutorialContainer.lry = MathLib.R180;
						
						
						_tutorialThumb = _tutorialContainer.transform.Find("thumb");
						_tutorialNib = _tutorialContainer.transform.Find("nib");
					}
				}
				else
				{
					if(_tutorialContainer != null)
					{
						_tutorialContainer.destruct();
					}
				}
				
				if(_tutorialMainHeading == null)
				{
					_tutorialMainHeading = createText(GE_CopyDeck.TrainingStage, MGTextField.hAlign.center, MGTextField.vAlign.center);
					_tutorialMainHeading.s = 1.25f;
					_tutorialMainHeading.y = topBorder - 220f;
				}
				
				if(_tutorialSubHeading == null)
				{
					_tutorialSubHeading = createText(".", MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 48, rightBorder * 1.33f);
					_tutorialSubHeading.s = 0.75f;
					_tutorialSubHeading.y = _tutorialMainHeading.y - _tutorialMainHeading.h2 - _tutorialSubHeading.h2 - 75f;
				}
				
				if(_tutorialDragHint == null)
				{
					_tutorialDragHint = createText(GE_CopyDeck.DragOrSwipe, MGTextField.hAlign.center, MGTextField.vAlign.center);
					_tutorialDragHint.y = bottomBorder + 150f;
				}
				
				if(_tutorialContainer != null)
				{	
					_swipeSin += 0.04f;
					_thumbPosition += ((new Vector3(Mathf.Sin(_swipeSin) * 90.0f, _thumbPosition.y, 0.0f)) - _thumbPosition) * MGTime.delta25;
					_tutorialThumb.position = _thumbPosition;
					
					float steerTarget = GE_GameEngine.instance.inputTurn / 3.4f;
					_steerTP += (steerTarget - _steerTP) * MGTime.delta50;
					_tutorialNib.transform.position = new Vector3(_steerTP * -185.0f, _tutorialNib.transform.position.y, _tutorialNib.transform.position.z);
				}
				
				if(GE_GameEngine.instance.tutorialSuccessTimer > 1.5f)
				{
					_tutorialSubHeading.setString(GE_CopyDeck.Success);
					if(MathLib.modFloat(GE_GameEngine.instance.tutorialSuccessTimer * 100f, 10) > 5.0f)
					{
						_tutorialSubHeading.setColor(Color.white);
					}
					else
					{
						_tutorialSubHeading.setColor(Color.blue);
					}
				}
				else
				{
					_tutorialSubHeading.setColor(Color.white);
					switch(GE_GameEngine.instance.tutorialPhase)
					{
						case 0:
						{
							string hintString = GE_CopyDeck.TutorialHint;
							hintString = hintString.Replace("#", GE_GameEngine.instance.tutorialSecondsRemaining.ToString());
							_tutorialSubHeading.setString(hintString);
							break;
						}
					}
				}
			}
			
			if(_distance != null)
			{
				_distance.setString( Mathf.Round(GE_GameEngine.instance.getPlayerDist() / 10.0f).ToString("n0"));
			}
			if(_coins != null)
			{
				_coins.setString(GE_GameEngine.instance.getNumCoinsTotal().ToString("n0"));
			}
			
			int dRecord = GE_GameSettings.getDistanceRecord(GE_GameEngine.instance.level);
			if(!_displayedNewRecord && GE_GameSettings.getDistanceRecord(GE_GameEngine.instance.level) > 0 &&
				!GE_GameEngine.instance.isTutorial &&
				GE_GameEngine.instance.getPlayerDist() > dRecord &&
				_distance != null &&
				!GE_GameEngine.instance.currentLevel.fixedTrack)
			{
				_newRecord = createText(GE_CopyDeck.NewRecord, 24);
				_newRecord.x = rightBorder - _newRecord.w2 - 65f;
				_newRecord.y = topBorder - _newRecord.h2 - 25f;
				
				_newRecordTimer = 3.0f;
				
				MGBaseObject newRecordBackground = createSprite("gNewRecordBG");
				newRecordBackground.transform.parent = _newRecord.transform;
				newRecordBackground.s = 0.75f;
				newRecordBackground.LPZ();
				newRecordBackground.y -= 7.5f;
				newRecordBackground.z += 50.0f;
				newRecordBackground.framerate = 1.0f;
				newRecordBackground.loopAnimation = true;
				
				_displayedNewRecord = true;
				ScaleTextFitObject(_newRecord, newRecordBackground, 0.9f, 0.4f);
			}
			
			if(_newRecord != null)
			{
				_newRecordTimer -= MGTime.deltaTime;	
				if(MathLib.modFloat(_newRecordTimer * 100f, 10) > 5.0f)
				{
					_newRecord.setColor(Color.white);
				}
				else
				{
					_newRecord.setColor(GE_Assets.instance.color_UI_darkGrey);
				}
				if(_newRecordTimer < 0.0f)
				{
					_newRecord.destruct();
				}
			}
			 
			if(Input.GetKeyDown(KeyCode.M))
			{
				showMissionPassed(GE_GameSettings.getCurrentMission());
			}
		}
	}
}
