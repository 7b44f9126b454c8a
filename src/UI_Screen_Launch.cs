/*
 * Drives the launch screen: it shows a preloader, requests remote settings, loads main assets
 * after half a second, and then goes to the main menu either directly or after a notice.
 * dataLoaded runs once when MGServerData finishes. It copies server values into GE_GameSettings
 * and GE_Main and chooses a LOAD_RESPONSE. Update polls the _assetsLoaded and _versionChecked
 * flags and acts on that response once. The notice is either update notes with a one-off coin
 * grant, or an update reminder whose button opens an app store page. Every exit path (button, back
 * key or timeout) only sets _hasFinishedLoading, and Update then opens the loading screen with the
 * main menu as its follow-up.
 */
using UnityEngine;
using System;

public class UI_Screen_Launch : UI_Screen_Thumbdrift_Base
{
	
	/// <summary>
	/// Chosen by dataLoaded; Update acts on it once both flags are set, then parks it at
	/// waitingForInput.
	/// </summary>
	private LOAD_RESPONSE _loadResponse;
	/// <summary>
	/// Seconds since main assets were requested, counted only after the half-second start delay;
	/// drives the 5 and 30 second fallbacks in Update.
	/// </summary>
	float _vnumCheckTimer;
	MGBaseObject _loadingSprite;
	MGTextField _header;
	/// <summary>
	/// Counts up from screen creation; main assets are not requested until it passes 0.5 seconds.
	/// </summary>
	float _loadStartTimer = 0;
	bool _sentMainLoadedEvent = false;
	bool _assetsLoaded = false;
	/// <summary>
	/// Set only when the server responds without error, so a failed request leaves the screen
	/// relying on the timeout in Update.
	/// </summary>
	bool _versionChecked = false;
	bool _didGiveRewardCoins;
	/// <summary>
	/// Set by proceedToMenu; while true, Update opens the loading screen.
	/// </summary>
	bool _hasFinishedLoading;
	string _serverVersion = "0.0.0.0"; // is overwritten by server with updated data
	
	public UI_Screen_Launch () {}
	
	/// <summary>
	/// Opening sound and menu music are switched off; music only starts when a notice is built in
	/// createBaseNoticeDisplay. Back handling routes to handleBack.
	/// </summary>
	public override void init()
	{
		base.init();
	
		triggerSoundOnOpen = false;
		
		_triggerMenuMusic = false;
		
		_handleBackButton = true;
	}
	
	/// <summary>
	/// Starts the server request and shows the preloader; the result arrives later through
	/// dataLoaded.
	/// </summary>
	protected override void createScreenArrangement()
	{
		resetAnimationData();
	
		_uiCamera.clearFlags = CameraClearFlags.SolidColor;
		
		_loadStartTimer = 0;
		
		LoadServerData();
		
		// Animation is off only while the preloader sprite is created, then back on so later
		// notice elements animate in.
		animatedUIEnabledOnNewObjects = false;
		
		_loadingSprite = createSprite("preloaderGraphic");
		
		animatedUIEnabledOnNewObjects = true;
		
	}
	
	/// <summary>
	/// Subscribes dataLoaded to LoadFinished; dataLoaded unsubscribes itself, so each call leads to
	/// one handling of the result.
	/// </summary>
	public void LoadServerData()
	{
		// get the version number.
		
		MGServerData.instance.loadData("https://ads.velrotia.com/data/android/Thumbdrift");
	
		MGServerData.LoadFinished += dataLoaded;
	}
	
	/// <summary>
	/// Shared frame for both notices. It removes the preloader and starts the menu loop at 0.6
	/// volume if the stored musicOn flag is above zero (default 1). It keeps any existing
	/// background, then lays out tilted bars and the title in _header, which buildUpdateNotes
	/// positions against.
	/// </summary>
	void createBaseNoticeDisplay( string title, Color titleColor )
	{
		if(_loadingSprite)
		{ _loadingSprite.destruct(); }
		
		resetAnimationData();
		
		// start music
		if( MGLocalStorage.getInt("musicOn", 1) > 0 )
		{
			MGSoundManager.instance.setMusic("td_menuloop", true);
			MGSoundManager.instance.ChangeMusicVolume(0.6f);
		}
			
		if(_bg == null)
		{ createBG("uiTitleScreen"); }
		
		// background panel
		MGBaseObject barPanelA = createSprite("gBlackTransBar");
		// Twice the span of 2 * rightBorder: for rightBorder 360 and a 200-unit sprite, sx = 720 /
		// 200 * 2 = 7.2, so the band still covers both edges after its 10 degree tilt.
		barPanelA.sx			= (rightBorder * 2) / barPanelA.w * 2;
		barPanelA.sy			= 3.5f;
		barPanelA.y 			= topBorder - barPanelA.h2 + 150;
		barPanelA.rz 			= MathLib.degreesToRadians(10);
		
		float baseY = topBorder - 200;
		
		//button part
		MGBaseObject gaPanel = createSprite("gBtnMedWhite", Color.black);
		// Half a scale unit wider than the 2 * rightBorder span, so the 6 degree tilt leaves no
		// gaps at the sides.
		gaPanel.sx				= (rightBorder * 2) / gaPanel.w + .5f;
		gaPanel.y 				= baseY;
		gaPanel.rz 				= MathLib.degreesToRadians(6);
		gaPanel.sy				= gaPanel.sy * 1.15f;

		_header = createText(title, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.currentFont, 60, 0);
		_header.y = baseY + 10;
		
		MGBaseObject barPanelB = createSprite("gPrimaryBtnHigh");
		barPanelB.x 			= 0;
		barPanelB.y 			= baseY - 30;
		barPanelB.sx			= 70 / barPanelB.w + .5f;
		barPanelB.sy 			= .5f;
		barPanelB.rz 			= MathLib.degreesToRadians(10);
	}
	 
	/// <summary>
	/// Needs _header from createBaseNoticeDisplay, since the version label sits 100 units below the
	/// header's bottom edge. The notes come from GE_Main.updateNotes, which dataLoaded fills.
	/// </summary>
	void buildUpdateNotes( string vnum )
	{
		// version # display
		MGTextField vInfo = createText(GE_CopyDeck.Version + " " + vnum, MGTextField.hAlign.center, MGTextField.vAlign.center, new Color(.5f,.5f,.5f,.5f), GE_Assets.instance.englishFont, 24, 0);
		vInfo.rz = 0;
		vInfo.y = _header.y - _header.h2 - vInfo.h2 - 100;
		
		float baseY = vInfo.y - vInfo.h2 - 55;
		
		// build updates
		foreach(string s in GE_Main.instance.updateNotes)
		{
			MGTextField updateNote = createText(s, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.englishFont, 36, 0);
			updateNote.rz = 0;
			updateNote.y = baseY;
			
			// Stacks downward: a note 40 tall at baseY 100 moves the next one to 100 - (40 + 25) =
			// 35.
			baseY -= updateNote.h + 25;
		}
		
		Color paraColor = new Color(.9f, .9f, .9f, 1.0f);
		
		MGTextField updatePara = createText(GE_Main.instance.releaseNoteLarge, MGTextField.hAlign.center, MGTextField.vAlign.center, paraColor, GE_Assets.instance.englishFont, 26, rightBorder * 1.5f);
		updatePara.rz = 0;
		updatePara.y = baseY - 50;
	}
	
	/// <summary>
	/// Groups the band, labels, coin count and icon under one empty text object so they share a
	/// parent transform. The amount shown is updateRewardCoins whether or not coins are granted.
	/// </summary>
	void buildRewardDisplay( float baseY, Color headerColor, string subLine )
	{
		// reward display
		MGBaseObject rewardPanel = createText(string.Empty);
		
		MGBaseObject rewardReceivedBar = createSprite("gGreyBand");
		rewardReceivedBar.sx = (rightBorder * 2) / rewardReceivedBar.w + .5f;
		rewardReceivedBar.rz = MathLib.degreesToRadians(10);
		// The band stays hidden, but its position still anchors the labels placed below.
		rewardReceivedBar.visible = false;
		rewardReceivedBar.y = bottomBorder + 300 + rewardReceivedBar.h + rewardReceivedBar.h2 * 1.15f;
		
		// SetParent keeps world position by default, so each piece is positioned first and stays
		// where it was set.
		rewardReceivedBar.transform.SetParent(rewardPanel.transform);
		
		MGTextField rewardReceived = createText(GE_CopyDeck.UpdateReward, MGTextField.hAlign.center, MGTextField.vAlign.center, headerColor, null, 36, 0);
		rewardReceived.x = leftBorder + rewardReceived.w2 + 50;
		rewardReceived.y = rewardReceivedBar.y + rewardReceived.h2 - 40;
		rewardReceived.z -= 50;
		
		rewardReceived.transform.SetParent(rewardPanel.transform);
		
		MGTextField received = createText(subLine, MGTextField.hAlign.center, MGTextField.vAlign.center, null, null, 30, 0);
		received.x = leftBorder + received.w2 + 50;
		received.y = rewardReceived.y - rewardReceived.h2 - received.h2 + 2.5f;
		received.z -= 50;
		
		received.transform.SetParent(rewardPanel.transform);
		
		MGTextField rewardCount = createText(GE_GameSettings.updateRewardCoins.ToString(), MGTextField.hAlign.center, MGTextField.vAlign.center, null, GE_Assets.instance.englishFont, 76, 0);
		rewardCount.x = rightBorder - rewardCount.w2 - 50;
		rewardCount.y = rewardReceivedBar.y + 50 + 14;
		rewardCount.z -= 50;
		
		rewardCount.transform.SetParent(rewardPanel.transform);
		
		MGBaseObject coinIcon = createSprite("gCoinIcon");
		coinIcon.s = .5f;
		
		// line up correctly
		coinIcon.transform.position = rewardCount.transform.position - (slantForward * (rewardCount.w2 + coinIcon.w2 + 10));
		
		coinIcon.transform.SetParent(rewardPanel.transform);
	}
	
	/// <summary>
	/// Update-notes notice: the play button proceeds to the menu. The coin grant is guarded by
	/// _didGiveRewardCoins, so it happens at most once per screen instance.
	/// </summary>
	void setUpdateRewardDisplay()
	{
		// game updated display
		createBaseNoticeDisplay(GE_CopyDeck.GameUpdated, Color.white);
		
		// build updates
		buildUpdateNotes(GE_Main.instance.vnum);
		
		MGBaseObject btn = addHorizontalSlamItem("gBtnplayBase", new Vector3(0, bottomBorder + 300, 0), -1, 1, false);
		btn.rz = MathLib.degreesToRadians(10);
		// Three times rightBorder wide, so the tilted bar overhangs both sides.
		btn.sx = (rightBorder * 3) / btn.w;
		btn.sy = .7f;
		
		setObjectInteraction(btn, proceedToMenu);
		
		MGBaseObject iconBtn = createSprite("gBtnPlayIcon");
		iconBtn.LPZ();
		iconBtn.y = bottomBorder + 300;
		iconBtn.ly += 15;
		iconBtn.s = .66f;
		iconBtn.z -= 25;
		
		// reward for update
		if( !_didGiveRewardCoins )
		{			
			_didGiveRewardCoins = true;
			GE_GameSettings.addCoins(GE_GameSettings.updateRewardCoins);
			GE_Analytics.AcquireCoins(GE_GameSettings.updateRewardCoins, "updateReward");
		}
		
		buildRewardDisplay(btn.y, Color.white, GE_CopyDeck.YouReceived);
	}
	
	/// <summary>
	/// Reminder shown when the local build fails the version check. The main button opens the store
	/// page and leaves this screen in place, while the "no thanks" text proceeds to the menu. It
	/// shows the reward display with the bonus wording but adds no coins itself.
	/// </summary>
	void setUpdateReminder( string latestV )
	{
		// game update display
		createBaseNoticeDisplay(GE_CopyDeck.UpdateReminder, GE_Assets.instance.color_UI_gold);
		
		// build updates
		buildUpdateNotes(latestV);
		
		MGBaseObject btn = addHorizontalSlamItem("gBtnplayBase", new Vector3(0, bottomBorder + 300, 0), -1, 1, false);
		btn.rz = MathLib.degreesToRadians(10);
		btn.sx = (rightBorder * 3) / btn.w;
		btn.sy = .7f;
		
		setObjectInteraction(btn, handleUpdateOK);
		
		MGBaseObject iconBtn = createSprite("gBtnPlayIcon");
		iconBtn.LPZ();
		iconBtn.y = bottomBorder + 300;
		iconBtn.ly += 15;
		iconBtn.s = .66f;
		iconBtn.z -= 25;
		
		buildRewardDisplay(btn.y, GE_Assets.instance.color_UI_gold, GE_CopyDeck.ReceiveBonus);
		
		MGTextField nothanksBtn = createText(GE_CopyDeck.NoThanks, MGTextField.hAlign.center, MGTextField.vAlign.center, Color.white, GE_Assets.instance.currentFont, 26, 0);
		nothanksBtn.rz = 0;
		nothanksBtn.y = bottomBorder + nothanksBtn.h2 + 65;
		
		setObjectInteraction(nothanksBtn, proceedToMenu, MGUIInteraction.interactionPhase.all, 3.0f);
	}
	
	/// <summary>
	/// Logs the link-out and opens the store page; the launch screen stays, so the player can still
	/// pick "no thanks".
	/// </summary>
	void handleUpdateOK( MGUIInteraction uii )
	{
		GE_Analytics.Linkout("game update");
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.zentatix.thumbdrift");
	}
	
	/// <summary>
	/// Runs once when the server request finishes. On success it sets _versionChecked and appends
	/// the update notes. It copies balancing, ad, promotion, rating, beta, share and offline-coin
	/// values into GE_GameSettings, using each current value as the fallback for a missing key. It
	/// then picks _loadResponse from the version comparison.
	/// </summary>
	void dataLoaded(WWW www)
	{
		// Cleared and refilled so the list holds exactly these four keys each time.
		MGServerData.omitKeysFromLocalStorage.Clear();
		MGServerData.omitKeysFromLocalStorage.Add("versionParagraph");
		MGServerData.omitKeysFromLocalStorage.Add("updateNotes");
		MGServerData.omitKeysFromLocalStorage.Add("bulletinTitle");
		MGServerData.omitKeysFromLocalStorage.Add("bulletinBody");
		
		// Unsubscribing here keeps a later LoadFinished from running this handler again.
		MGServerData.LoadFinished -= dataLoaded;
		
		if(www.error == null)
		{
			_versionChecked = true;
			
			// version updates			
			string bulletins = MGServerData.instance.getString("updateNotes", string.Empty, true);
			
			// Notes are separated by '/'. An empty value still splits into one empty entry, which
			// is appended as a blank note. Entries are added to any already in the list.
			string[] newBulletins = bulletins.Split('/');
			foreach(string bulletin in newBulletins)
			{ GE_Main.instance.updateNotes.Add(bulletin); }
			
			GE_Main.instance.releaseNoteLarge = MGServerData.instance.getString("versionParagraph", string.Empty, false);
			
			_serverVersion = MGServerData.instance.getString("version", "0.0.0.0", true);
			
			MGLocalStorage.setString("currentVersion", _serverVersion);
			
			// MAIN SERVER BALANCING DATA
			GE_GameSettings.timeTilMaxSpeed = 		MGServerData.instance.getFloat("timeTilMaxSpeed", GE_GameSettings.timeTilMaxSpeed, true);
			GE_GameSettings.missionRewardBase = 	MGServerData.instance.getInt("missionRewardBase", GE_GameSettings.missionRewardBase, true);
			GE_GameSettings.missionRewardInc = 		MGServerData.instance.getInt("missionRewardInc", GE_GameSettings.missionRewardInc, true);
			GE_GameSettings.baseCarCost = 			MGServerData.instance.getInt("baseCarCost", GE_GameSettings.baseCarCost, true);
			GE_GameSettings.carCostIncrease = 		MGServerData.instance.getInt("carCostIncrease", GE_GameSettings.carCostIncrease, true);
			
			GE_Main.instance.setCarDataInterval(	MGServerData.instance.getInt("carDataFrequency", 0, true));
			
			// Only the exact lowercase string "true" enables ads; "True" or "1" turn them off.
			GE_GameSettings.useAds = 				MGServerData.instance.getString("showAds", "true", true) == "true";
			
			// ADS
			GE_GameSettings.minimumDistanceToShowAd = MGServerData.instance.getFloat("adMinDistance", GE_GameSettings.minimumDistanceToShowAd, true);
			GE_GameSettings.minimumMinutesToShowFirstAd = MGServerData.instance.getFloat("adMinMinutesInitial", GE_GameSettings.minimumMinutesToShowFirstAd, true);
			GE_GameSettings.minimumMinutesBetweenAds = MGServerData.instance.getFloat("adMinMinutesBetween", GE_GameSettings.minimumMinutesBetweenAds, true);
			GE_GameSettings.minimumRacesBetweenAds = MGServerData.instance.getInt("adMinRacesBetween", GE_GameSettings.minimumRacesBetweenAds, true);
			GE_GameSettings.maxRacesBetweenAds = MGServerData.instance.getInt("adMaxRacesBetween", GE_GameSettings.maxRacesBetweenAds, true);
			
			// CROSS PROMOTION
			GE_GameSettings.showCrossPromoEvery = MGServerData.instance.getInt("showCrossPromoEvery", GE_GameSettings.showCrossPromoEvery, true);

			// RATING US
			GE_GameSettings.howManyHoursBeforeSecondRate = MGServerData.instance.getInt("howManyHoursBeforeSecondRate", GE_GameSettings.howManyHoursBeforeSecondRate, true);
			GE_GameSettings.howManyTimesBeatRecordBeforeRate = MGServerData.instance.getInt("howManyTimesBeatRecordBeforeRate", GE_GameSettings.howManyTimesBeatRecordBeforeRate, true);
			GE_GameSettings.howManyDeathsBeforeSecondRate = MGServerData.instance.getInt("howManyDeathsBeforeSecondRate", GE_GameSettings.howManyDeathsBeforeSecondRate, true);			
			
			// BETA CHEKCIN
			GE_GameSettings.betaExpiryHours = MGServerData.instance.getInt("betaExpiryHours", GE_GameSettings.betaExpiryHours, true);
			
			// Format for deadline date: 2012-07-01T04:05:06.079444Z
			GE_GameSettings.betaExpiryDeadlineDate = DateTime.Parse(MGServerData.instance.getString("betaExpiryDeadlineDate", GE_GameSettings.betaExpiryDeadlineDate.ToShortDateString(), true));
			
			GE_GameSettings.prereleaseVersion = MGServerData.instance.getString("prereleaseVersion", GE_GameSettings.prereleaseVersion, true);
			
			GE_GameSettings.tutorialVideoURL = MGServerData.instance.getString("tutorialVideoURL", GE_GameSettings.tutorialVideoURL, true);
			
			// Change string here depending on the version of app (.amazon, .ios or .android)
			string platformEnum = "Android";
			string doesBetaExpireKey = "doesBetaExpireOn" + platformEnum;
			// bool.Parse accepts only "true" or "false" in any case, and throws FormatException
			// otherwise. The ToString() fallback gives "True" or "False", which parse back. The
			// key here is doesBetaExpireOnAndroid.
			GE_GameSettings.doesBetaExpire = bool.Parse(MGServerData.instance.getString(doesBetaExpireKey, GE_GameSettings.doesBetaExpire.ToString(), true));
			
			// misc
			GE_GameSettings.boomGateChance = MGServerData.instance.getFloat("boomGateChance", GE_GameSettings.boomGateChance, true);

			GE_GameSettings.badRunDistance = MGServerData.instance.getFloat("badRunDistance", GE_GameSettings.badRunDistance, true);
			GE_GameSettings.badRunSpeedStep = MGServerData.instance.getFloat("badRunSpeedStep", GE_GameSettings.badRunSpeedStep, true);
			GE_GameSettings.badRunMinSpeedPercent = MGServerData.instance.getFloat("badRunMinSpeedPercent", GE_GameSettings.badRunMinSpeedPercent, true);

			GE_GameSettings.overrideIntroCarUnlock = MGServerData.instance.getString("overrideIntroCarUnlock", GE_GameSettings.overrideIntroCarUnlock, true);
			
			// faily brakes
			GE_GameSettings.showFailyBrakesButton = bool.Parse(MGServerData.instance.getString("showFailyBrakesButton", GE_GameSettings.showFailyBrakesButton.ToString(), true));
			GE_GameSettings.failyBrakesURLiOS = 					MGServerData.instance.getString("failyBrakesURLiOS", GE_GameSettings.failyBrakesURLiOS, true);
			GE_GameSettings.failyBrakesURLAndroid = 			MGServerData.instance.getString("failyBrakesURLAndroid", GE_GameSettings.failyBrakesURLAndroid, true);

			// Share
			GE_GameSettings.shareTextString = MGServerData.instance.getString("shareTextString", GE_GameSettings.shareTextString, true);

			// Offline coins
			GE_GameSettings.offlineCoinsAllowed = bool.Parse(MGServerData.instance.getString("offlineCoinsAllowed", GE_GameSettings.offlineCoinsAllowed.ToString(), true));
			// Logs the raw server string beside the parsed value so the two can be compared.
			Debug.Log("OFFLINE COINS: " + MGServerData.instance.getString("offlineCoinsAllowed", string.Empty, false) + "  :: " + GE_GameSettings.offlineCoinsAllowed);

			// set response behavior correctly
			string localVnum = GE_Main.instance.vnum;
			string lastSavedLocalVersion = MGLocalStorage.getString("lastSavedLocalVersion", "0.0.0.0");
			
			// default the "last saved local version" if it hasn't been set yet
			if(lastSavedLocalVersion == "0.0.0.0")
			{
				// On first run the current build is saved as last seen, so the notes check below
				// compares the build with itself.
				lastSavedLocalVersion = localVnum;
				MGLocalStorage.setString("lastSavedLocalVersion", lastSavedLocalVersion);
			}
			
			if(_serverVersion == "0.0.0.0")
			{ _loadResponse = LOAD_RESPONSE.proceedNormal; } // In case something goes wrong
			else
			{		
				// The local build is checked against the server version. If it passes, update
				// notes are shown only when the last saved version fails the same check against
				// the local build. The local build is then saved, so the notes appear once. If the
				// local build fails the check, the update reminder is shown.
				if(MGServerData.IsVersionNewerOrEqual(localVnum, _serverVersion, false))
				{
					if(!MGServerData.IsVersionNewerOrEqual(lastSavedLocalVersion, localVnum, false))
					{
						// the "last saved local version" is lower than the new vnum.
						// show the game update screen.
						_loadResponse = LOAD_RESPONSE.showUpdateNotes;
						MGLocalStorage.setString("lastSavedLocalVersion", localVnum);
					}
					else
					{ _loadResponse = LOAD_RESPONSE.proceedNormal; }
				}
				else
				{
					_loadResponse = LOAD_RESPONSE.showUpdateRequirement;
				}
			}
		}
		else // something wrong with branch detection data
		{ 
			// On failure _versionChecked stays false, so Update's switch never reads the
			// proceedNormal set below; the menu is reached through the five-second fallback
			// instead.
			GE_Analytics.trackError("could not load vnum > Error: " + www.error);
			
			Debug.Log("could not load vnum > Error: " + www.error);
			_loadResponse = LOAD_RESPONSE.proceedNormal; 
		}
	}
	
	/// <summary>
	/// Only raises the flag; the screen change happens in Update. The optional parameter lets it
	/// serve both as a button callback and as a direct call.
	/// </summary>
	void proceedToMenu(MGUIInteraction uii=null)
	{
		if( !_hasFinishedLoading )
		{
			_hasFinishedLoading = true;
		}
	}
		
	/// <summary>
	/// The back key acts like "no thanks".
	/// </summary>
	protected override void handleBack( MGUIInteraction uii = null )
	{
		proceedToMenu(uii);
	}
	
	public override void Update()
	{
		base.Update();
	
		_loadStartTimer += MGTime.deltaTime;
		// Main assets load on the first frame past 0.5 s. From the next frame, _vnumCheckTimer
		// counts and the main-start analytics event is sent once.
		if(_loadStartTimer > .5f)
		{
			// if the assets are loaded, proceed with game load
			if(!_assetsLoaded)
			{
				// load assets needed for the main game
				GE_Assets.instance.loadMainAssets();
				
				_assetsLoaded = true;
			}
			else
			{
				_vnumCheckTimer += MGTime.deltaTime;
				
				if(!_sentMainLoadedEvent)
				{
					_sentMainLoadedEvent = true;
					
					GE_Analytics.MainStart(GE_Main.instance.getLoadedSeconds());
				}
			}
		}

		// Acts on the response once: resetting it to waitingForInput afterwards stops the notice
		// builders from rebuilding the screen every frame.
		if(_assetsLoaded && _versionChecked)
		{
			switch(_loadResponse)
			{
				case LOAD_RESPONSE._loading:
				break;
				
				case LOAD_RESPONSE.proceedNormal:
					proceedToMenu();
				break;
				
				case LOAD_RESPONSE.showUpdateNotes:
					setUpdateRewardDisplay();
				break;
				
				case LOAD_RESPONSE.showUpdateRequirement:
					setUpdateReminder(_serverVersion);
				break;
				
				case LOAD_RESPONSE.waitingForInput:
				break;
					
				
				default:
					proceedToMenu();
				break;
			}
			
			_loadResponse = LOAD_RESPONSE.waitingForInput;
		}
		
		// && binds tighter than ||: this proceeds once assets are loaded and either the version is
		// still unchecked after 5 seconds or 30 seconds have passed. The 30-second branch also
		// fires while a notice waits for a tap, since _vnumCheckTimer keeps counting.
		if(_assetsLoaded && !_versionChecked && _vnumCheckTimer > 5 || _assetsLoaded && _vnumCheckTimer > 30 )
		{
			proceedToMenu();
		}
		
		// Checked after the other steps each frame, so buttons, back key and timeouts all leave
		// through here. The follow-up is set before the loading screen opens so it knows to go to
		// the main menu.
		if( _hasFinishedLoading )
		{
			UI_Screen_Loading.followUpScreen = typeof(UI_Screen_MainMenu);
			MGMenuSystem.instance.openUIScreen<UI_Screen_Loading>();
		}
	}
}
