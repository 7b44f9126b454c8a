#pragma warning disable 429
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// GE game main.
/// *** SINGLETON ***
/// </summary>
public class GE_Main : MGCoreSystem
{
	static GE_Main _instance;
	
	public string releaseNoteLarge = "This is a temporary release note to illustrate long form text wrapping over multiple lines. Make sure you read all way to the end, right here.";
	
	public bool useEveryplayOverride = true;
	
	public bool useSmoke = true;
	
	//Easter eggs
	public bool easterEgg_tinyCars;
	public bool easterEgg_massiveCars;

	//game state

	public GE_Assets assets;
	
	public DataTypes.Tracks pendingLevel;
	/// <summary>
	/// If user has visited the main menu once this app session.
	/// </summary>
	[HideInInspector]
	public bool hasVisitedMainMenu = false;

	bool _prepFocusLossRestore;

	UI_MenuSystem _menuSystem;
	GE_GameEngine _engine;
	
	//for editor auto starts
	public string autostartLevel;
	
	//Tutorial Delay
	float _smartFlipEnableTimer;
	
	public string vnum;	
	public int buildNumber;
	public List<string> updateNotes;
	public bool skipMenus;
	public bool everyplayEnabled = false;
	
	public DataTypes.Tracks currentLevel;
	public float deadTimerAdjustPerSession;
	public float timeTilFirstAd;
	public float timeSinceLastAd;
	DateTime _loadStart;
	
	[HideInInspector] public bool checkinUpdateSequenceEnabled = false;
	float _rewardsCheckinTimer;
	
	Dictionary<string, int> _carDataTable = new Dictionary<string, int>();
	float _carDataInterval = 2f;
	bool _postCarData = true;
	float _carDataTimer;
	bool _postInProgress = false;
	
	void OnDrawGizmos()
	{

	}
	
	void Awake()
	{
		Application.targetFrameRate = -1;
	}
	
	void Start()
	{
        init();
		_loadStart = System.DateTime.Now;
		
		_instance = this;
		
		MGLocalStorage.setSaveSlot(1);
		MGLocalStorage.precacheValueKeys();
		
		if(MGLocalStorage.getInt("useEveryplay", 1) < 1)
		{
			everyplayEnabled = false;
		}

		//dtranslation
		if(MGLocalStorage.getInt("firstRunLanguageSet", 1) > 0)
		{
            DTranslation.SetLanguage();
			MGLocalStorage.setInt("firstRunLanguageSet", 0);
		}
				
		MGMeshUtil.enableCleanup();		
		
		loadLocalCarStats();
		
		_carDataTimer = _carDataInterval;
		
		string[] temp = new string[Data.leaderboard.Length];
		for(int i = 0; i < Data.leaderboard.Length; i++)
		{
			temp[i] = Data.leaderboard[i].ToString();
		}

		// setup Unity quality settings, set the default quality automatically according to device performance level
		QualitySettings.SetQualityLevel(0);
		GE_GameSettings.timesOpenedGame++;
		
		MGDeviceData.init();

		if (Screen.currentResolution.width <= 720 && Screen.currentResolution.height <= 1280 || SystemInfo.graphicsMemorySize <= 512)
		{
			GE_GameSettings.AutoSwitchPerformance(2);
		}
		else
		{
			GE_GameSettings.AutoSwitchPerformance(1);
		}

		if (Screen.currentResolution.width >= 720)
		{
            if (Screen.currentResolution.height >= 1280 && SystemInfo.graphicsMemorySize > 512)
            {
                GE_GameSettings.AutoSwitchPerformance(0);
            }
        }
		
		// Audio manager
		MGSoundManager soundManager = gameObject.AddComponent<MGSoundManager>();
		soundManager.init();

		if (MGLocalStorage.getInt("musicOn", 1) < 1)
		{
			soundManager.ChangeMusicVolume(0);
		}
		
		if (MGLocalStorage.getInt("sfxOn", 1) < 1)
		{
			soundManager.ChangeVolume(0);
			Debug.Log("set sound off");
		}

		// Assets loading (contains a few other inits necessary)
		assets.init();

		MGTextField.defaultFont = assets.currentFont;
		MGTextField.defaultFontSize = 48;

		// Initialize settings (uses assets for performance settings)
		GE_GameSettings.init();
        
        if (GE_GameSettings.GetDaysSinceLastPlayed() > 6)
        {
            MGGameServices.SetAchievement((DAchievement)Data.achievement.play_week, true);
        }
        
        GE_GameSettings.updateDailyRewardsCheckin();
		
		instance.checkinUpdateSequenceEnabled = true;
		
		// Social Media plugin
		MGSocial.Initialize();

		// Ad system (may be null in Development_Mode)
		if (GE_Advertising.Instance == null)
		{
            GE_Advertising.Instance = new GE_Advertising();
		}

		GE_Advertising.Instance.init(new string[] { "YOUR_AD_APP_ID_1", "YOUR_AD_APP_ID_2" },
		                     new string[] { "YOUR_ADMOB_UNIT_ID_1", "YOUR_ADMOB_UNIT_ID_2", string.Empty});

        MGIAP.BailInit();

        MGIAP.PurchasesRestored += RestorePurchasesAutomatically;
		
		//Starting MenuSystem
		// Create new instance of a menu
		_menuSystem = addSubSystemFromPrefab<UI_MenuSystem>(assets.menuTransform);

        StartMenu();
        
        useSmoke = MGLocalStorage.getInt("useSmoke", 1) == 1;
	}

	void StartMenu()
	{
        MGSoundManager.UI_OpenScreenSound = "UI_openScreen";

        if (skipMenus)
		{
			//skip main menu and go to level select
			assets.loadMainAssets();
			_menuSystem.openUIScreen<UI_Screen_LevelSelect>(string.Empty);
		}
		else
		{
			_menuSystem.openUIScreen<UI_Screen_CrossPromo>(string.Empty);
		}
	}

	void RestorePurchasesAutomatically(IAP_GENERIC_STATE inState, string productID)
	{
		switch (inState)
		{
		case IAP_GENERIC_STATE.failed:
            
			break;

		case IAP_GENERIC_STATE.deferred:
            
			break;

		case IAP_GENERIC_STATE.succeeded:
			
			GE_GameSettings.setItemPurchaseded(productID);

			foreach (string id in GE_Assets.instance.carDataIDs)
			{
				string tempID = CarsExtensionMethods.GetCar(Data.Cars, id).purchaseID;

				if (tempID.ToLower() == productID.ToLower())
				{
					if (!GE_GameSettings.isCarOwned(id))
					{
						//Turn off that Carpurchasedable type
						GE_GameSettings.hasPurchasediAP(tempID);

						GE_GameSettings.unlockCar(id);
						GE_GameSettings.numCarsOwned++;
					}
				}
			}

			break;
		}
	}

	public void GoToCarSelect()
	{
		//skip main menu and go to car select
		assets.loadMainAssets();
		_menuSystem.openUIScreen<UI_Screen_LoadingCarSelect>(string.Empty);
	}
		
	public void flagCloudSaveRequired()
	{
	}
	
	public void setCarDataInterval(int inVal)
	{
		_carDataInterval = inVal;
		_postCarData = _carDataInterval > 0f;
	}
	
	public static GE_Main instance
	{
		get { return _instance; }
	}
	
	public int getLoadedSeconds()
	{
		return (int)(System.DateTime.Now - _loadStart).TotalSeconds;
	}
	
	bool _isOnline = false;
	public bool isOnline
	{
		get { return _isOnline; }
		set { _isOnline = value; }
	}
	
	#region android specific
	void OnApplicationFocus(bool focus)
	{
		if (focus && GE_Timer.instance != null)
		{
			GE_Timer.instance.recheck();
		}
		
		if(focus && _prepFocusLossRestore)
		{
			if(_engine != null)
			{
				_engine.setFocusLossRestore();
			}
		}
		else
		{
			_prepFocusLossRestore = true;   
		}
	}
	#endregion
	
	#region public game state functions
	public void startLevel(DataTypes.Tracks inLevel)
	{
		currentLevel = inLevel;
		startGame(assets.engineTransform, inLevel);		
	}
	
	public void closeGame(bool openLS = false, bool handleMenus = true)
	{
		if(_engine != null) {
			removeSubSystem(_engine);
		}
		
		//another cleanUpAssets(); level must be closed first, then run to clean
		for(int i = 0; i < GE_GameEngine.instance.currentLevel._piecePool.Count; i++)
		{
			GE_GameEngine.instance.currentLevel._piecePool[i] = null;
		}
		
		GE_GameEngine.instance.currentLevel._piecePool = new List<Transform>();
		
		GE_GameEngine.instance.currentLevel.destruct();
		
#if !UNITY_WEBPLAYER
        // do not use this on webplayer, causes load hitches on start
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
#endif // !UNITY_WEBPLAYER
		
		//update UI audio listener
		_menuSystem.uiCam.GetComponent<AudioListener>().enabled = true;
		
		//reset random if no purchase
		if(handleMenus)
		{
			string tempString = MGLocalStorage.getString("randomCarLoaded", string.Empty);
			
			if(tempString != string.Empty)
			{
				GE_GameSettings.selectedCar = "Random";
			}
			
			MGLocalStorage.setString("randomCarLoaded", string.Empty);
			
			// Restart the menu system
			if (openLS && GE_GameSettings.hasPlayedTutorial)
			{
				_menuSystem.openUIScreen<UI_Screen_LevelSelect>(string.Empty);
			}
			else 
			{
			    _menuSystem.openUIScreen<UI_Screen_MainMenu>(string.Empty);
			}
		}
		
		Time.timeScale = 1f;
	}
	
	public void startGame(Transform prefab, DataTypes.Tracks inLevel, bool isRespawn = false)
	{
		GE_GameSettings.coinsPreAddition = GE_GameSettings.numCoins;
		
        MGMeshUtil.cleanupUnusedMeshes(gameObject);
		// Restart the game engine
		if (_engine != null)
		{
			_engine.destruct();
		}
		
		_engine = addSubSystemFromPrefab<GE_GameEngine>(prefab);
		
		_engine.setLevel(inLevel);
		
		_engine.SetQualitySettings();
		
		// shutoff menu camera audio listener
		_menuSystem.uiCam.GetComponent<AudioListener>().enabled = false;
		
		//don't become stranded in the level without an audioListener
		_engine.gameCamera.GetComponent<AudioListener>().enabled = true;
		
		if(isRespawn) {
			_engine.setAsRespawn();
		}
				
		// Open the level-specific UI
		_menuSystem.openUIScreen<UI_Screen_Gameplay>(string.Empty);
	}
	
	public void setIntro()
	{
		_engine.setIntroMode();
		
		UI_Screen_Gameplay.instance.closeScreen();
		UI_Screen_Gameplay.instance.openScreen();
		
		UI_Screen_Gameplay.instance.showCarQuote();
	}
	
	public void openMainMenu()
	{
		openMainMenu<UI_Screen_MainMenu>();
	}
	
	public void openMainMenu<T>() where T : MGUIScreenBase
	{
		// This function handles the shutdown of the game when returning to any main
		//  main menu screens (testing the flow)
		if (_engine != null)
		{
			removeSubSystem(_engine);
		}
		
		_menuSystem.openUIScreen<T>(string.Empty);
	}

    #endregion
	
	#region network car data collection
	public void loadLocalCarStats()
	{
		_carDataTable.Clear();
		
		string tCarData = MGLocalStorage.getString("carData", string.Empty); // local cache driving distance per car to load
		
		string[] tList = tCarData.Split(',');
		
		foreach (string tEntry in tList)
		{
			string[] tPiece = tEntry.Split(':');
			
			if (tPiece.Length > 1)
			{
				int pVal = 0;
				int.TryParse(tPiece[1], out pVal);
				
				if (!_carDataTable.ContainsKey(tPiece[0]))
				{
					_carDataTable.Add(tPiece[0], pVal);
				}
				else
				{
					_carDataTable[tPiece[0]] += pVal;
				}
			}
		}
	}
	
	public void addCarStatsData(string carID, int inDistance)
	{
		if (_carDataTable.ContainsKey(carID))
		{
			_carDataTable[carID] += inDistance;
		}
		else
		{
			_carDataTable.Add(carID, inDistance);
		}
		
		string tFinal = string.Empty;
		
		foreach (KeyValuePair<string, int> pEntry in _carDataTable)
		{
			if (tFinal.Length > 0)
			{
				tFinal += ",";
			}
			
			tFinal += pEntry.Key + ":" + pEntry.Value;
		}
		
		MGLocalStorage.setString("carData", tFinal); // local cache driving distance per car when it changes
	}
	#endregion
	
	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		
		// check for errors
		if (www.error == null)
		{
			Debug.Log("posted car data");
		}
		else
		{
			GE_Analytics.LogError("carData error: " + www.error.ToString());
			Debug.Log("couldn't post car data > Error: " + www.error.ToString());
		}
		
		_postInProgress = false;
	}
	
	public override void Update()
	{
		MGTime.handleTime();
		
		// track total time it's taken to get to first ad opp and subsequent opps
		if(_engine != null)
		{
			timeTilFirstAd += MGTime.deltaTimeUnscaled;
			timeSinceLastAd += MGTime.deltaTimeUnscaled;
		}
		
		if (!_postInProgress)
		{
			if (_engine == null)
			{
				_carDataTimer += MGTime.deltaTime;
			}
		}
		
		if (_carDataTimer > _carDataInterval)
		{
			if (_engine == null || MGMenuSystem.instance.getCurrentScreen().GetType() == typeof(UI_Screen_Gameover))
			{
				if (_postCarData && _carDataTable.Count > 0)
				{
					_postInProgress = true;
					
					_carDataTimer = 0f; // flag to wait between posts
					
					MGLocalStorage.setString("carData", string.Empty);
					
					string tOut = "[";
					
					foreach (KeyValuePair<string, int> pEntry in _carDataTable)
					{
						tOut += (tOut.Length > 1 ? "," : string.Empty) + "[\"" + pEntry.Key + "\"," + pEntry.Value + "]";
					}
					
					tOut += "]";
					
					_carDataTable.Clear();
                    
                    //use the non-encrypt option on our net sv so we can match it against driving distance/bux earned 1 to 1
                    string url = "http://stats.example/?d=" + WWW.EscapeURL(tOut).Replace("+","%20") + "&noEncrypt=1";
					
					WWW www = new WWW(url);
					
					StartCoroutine(WaitForRequest(www));
				}
			}
		}
		
		// Pass user-input along to any subsystems
		bool userInputCaptured = false;
		if (_menuSystem != null)
		{
			userInputCaptured = _menuSystem.handleUserInput();
		}
		if (!userInputCaptured && _engine != null)
		{
			_engine.handleUserInput();
		}
		
		if (checkinUpdateSequenceEnabled)
		{
			_rewardsCheckinTimer += MGTime.deltaTime;
			
			if (_rewardsCheckinTimer > 300) // check rewards and time of day every 5 minutes (300 seconds) of play
			{
				_rewardsCheckinTimer = 0;
				GE_GameSettings.updateDailyRewardsCheckin();
			}
		}
	}
	
	private string results;
	public string GETPOSTResults { get { return results; } }

	public WWW GET(string url, System.Action onComplete)
	{
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www, onComplete));
        return www;
	}

	public WWW POST(string url, Dictionary<string, string> post, System.Action onComplete)
	{
        WWWForm form = new WWWForm();
        
        foreach (KeyValuePair<string, string> post_arg in post)
		{
            form.AddField(post_arg.Key, post_arg.Value);
        }
        
        WWW www = new WWW(url, form);
        StartCoroutine(WaitForRequest(www, onComplete));
        return www;
    }

    private IEnumerator WaitForRequest(WWW www, System.Action onComplete)
	{
        yield return www;

        // check for errors
        if (www.error == null)
        {
            results = www.text;
            onComplete();
        }
		else
		{
			Debug.Log(www.error);
        }

        yield break;
    }
    
    void OnApplicationQuit()
    {
    	string tempString = MGLocalStorage.getString("randomCarLoaded", string.Empty);
			
		if(tempString != string.Empty)
		{
			GE_GameSettings.selectedCar = "Random";
			
			MGLocalStorage.setString("randomCarLoaded", string.Empty);
		}
    }
    
}
#pragma warning restore 429
