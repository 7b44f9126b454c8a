/*
 * Runs a level: the first touch starts the car, which speeds up to its top speed over
 * timeTilMaxSpeed while a drag steers it across the winding road. Coins lie along the road's
 * centre, with combos for coins taken in quick succession, a bonus every 500m and the current
 * mission's reward once it is met. Leaving the road ends the run; the tutorial instead puts the
 * car back and counts down until training is complete. Distances are in tenths of a metre.
 */
using UnityEngine;

public class GE_GameEngine : MGCoreSystem
{
	public enum eEngineMode
	{
		menu,
		intro,
		game,
		paused,
		gameover
	}
	
	public const float topSpeed = 400f;
	const float steerRate = 60f;
	const float coinSpacing = 300f;
	const float bonusSpacing = 5000f;
	const int bonusCoins = 10;
	const float tutorialSeconds = 10f;
	
	static GE_GameEngine _instance;
	
	public DataTypes.Tracks level;
	public GE_Level currentLevel;
	public GE_Car activeCar;
	public Camera gameCamera;
	public eEngineMode engineMode = eEngineMode.menu;
	public int cameraMode;
	public bool doMissions;
	public bool isNewRecord;
	
	public bool followRagdollOnDeath = false;
	public Transform ragdoll;
	public Transform altRagdollCamFocus;
	
	public float totalLevelSeconds;
	public float comboTimer;
	public float inputTurn;
	
	public bool isTutorial;
	public int tutorialPhase;
	public int tutorialSecondsRemaining;
	public float tutorialSuccessTimer;
	
	float _speed;
	float _dist;
	int _coins;
	int _combo;
	float _nextCoin;
	float _nextBonus;
	float _tutorialTimer;
	bool _tutorialWon;
	GE_MissionItem _mission;
	bool _missionDone;
	float _touchX;
	eEngineMode _modeBeforePause;
	
	public static GE_GameEngine instance
	{
		get { return _instance; }
	}
	
	public override void init()
	{
		_instance = this;
		
		GameObject cam = new GameObject("gameCamera");
		cam.transform.SetParent(transform, false);
		gameCamera = cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
	}
	
	public void setLevel(DataTypes.Tracks inLevel)
	{
		level = inLevel;
		isTutorial = inLevel == Data.Tracks.tutorial;
		doMissions = !isTutorial;
		
		currentLevel = createSprite<GE_Level>("road");
		currentLevel.build(isTutorial);
		
		activeCar = createSprite<GE_Car>(GE_GameSettings.selectedCar);
		activeCar.y = -400;
		
		setIntroMode();
	}
	
	public void SetQualitySettings()
	{
		QualitySettings.SetQualityLevel(GE_GameSettings.performanceLevel);
	}
	
	/// <summary>
	/// Waits for the first touch with the car at the start of the road.
	/// </summary>
	public void setIntroMode()
	{
		engineMode = eEngineMode.intro;
		
		_speed = 0;
		_dist = 0;
		_coins = 0;
		_combo = 0;
		_nextCoin = coinSpacing;
		_nextBonus = bonusSpacing;
		_mission = GE_GameSettings.getCurrentMission();
		_missionDone = false;
		isNewRecord = false;
		totalLevelSeconds = 0;
		
		tutorialPhase = 0;
		tutorialSecondsRemaining = (int)tutorialSeconds;
		tutorialSuccessTimer = 0;
		_tutorialTimer = 0;
		
		activeCar.x = 0;
		activeCar.z = 0;
	}
	
	/// <summary>
	/// Puts the car back on the road's centre.
	/// </summary>
	public void setAsRespawn()
	{
		activeCar.x = currentLevel.roadCenter(_dist);
	}
	
	/// <summary>
	/// Coming back to the game mid-run pauses it, so the player resumes when ready.
	/// </summary>
	public void setFocusLossRestore()
	{
		if (engineMode == eEngineMode.game)
		{
			pauseGame(null);
		}
	}
	
	public void setFirstTouch()
	{
		if (engineMode == eEngineMode.intro)
		{
			engineMode = eEngineMode.game;
		}
	}
	
	public void skipFirstTouch()
	{
		setFirstTouch();
	}
	
	public void InterruptRagdollCam()
	{
		followRagdollOnDeath = false;
		ragdoll = null;
		altRagdollCamFocus = null;
	}
	
	public void ExitToMenu(MGUIInteraction uii)
	{
		GE_Main.instance.closeGame();
	}
	
	/// <summary>
	/// Pauses a running game, or resumes a paused one.
	/// </summary>
	public void pauseGame(MGUIInteraction uii)
	{
		if (engineMode == eEngineMode.paused)
		{
			engineMode = _modeBeforePause;
			Time.timeScale = 1f;
			Debug.Log("resumed");
		}
		else if (engineMode == eEngineMode.game || engineMode == eEngineMode.intro)
		{
			_modeBeforePause = engineMode;
			engineMode = eEngineMode.paused;
			Time.timeScale = 0f;
			Debug.Log("paused");
		}
	}
	
	public float getPlayerDist()
	{
		return _dist;
	}
	
	public int getNumCoinsTotal()
	{
		return _coins;
	}
	
	/// <summary>
	/// A drag steers by how far the touch has moved sideways from where it went down.
	/// </summary>
	public void handleUserInput()
	{
		if (Input.GetMouseButtonDown(0))
		{
			_touchX = Input.mousePosition.x;
		}
		
		inputTurn = Input.GetMouseButton(0) ? Mathf.Clamp((Input.mousePosition.x - _touchX) / 50f, -3.4f, 3.4f) : 0f;
	}
	
	public override void Update()
	{
		if (engineMode != eEngineMode.game)
		{
			return;
		}
		
		float dt = MGTime.deltaTime;
		totalLevelSeconds += dt;
		
		_speed = Mathf.Min(topSpeed, _speed + topSpeed / GE_GameSettings.timeTilMaxSpeed * dt);
		_dist += _speed * dt;
		
		activeCar.z = _dist;
		activeCar.x += inputTurn * steerRate * dt;
		currentLevel.updatePieces(_dist);
		
		UI_Screen_Gameplay.instance.setSpeedDisplay(_speed * 0.2237f);
		
		while (_dist >= _nextCoin)
		{
			if (Mathf.Abs(activeCar.x - currentLevel.roadCenter(_nextCoin)) < 60f)
			{
				_coins++;
				_combo++;
				comboTimer = 1.5f;
				
				if (_combo > 1)
				{
					UI_Screen_Gameplay.instance.showCoinCombo(_combo);
				}
			}
			
			_nextCoin += coinSpacing;
		}
		
		comboTimer -= dt;
		
		if (comboTimer < 0f)
		{
			_combo = 0;
		}
		
		if (!currentLevel.fixedTrack && _dist >= _nextBonus)
		{
			_coins += bonusCoins;
			UI_Screen_Gameplay.instance.showDistanceBonus((int)(_nextBonus / 10f), bonusCoins);
			_nextBonus += bonusSpacing;
		}
		
		if (doMissions && !_missionDone && GE_GameSettings.missionAvailable && _mission.isComplete((int)(_dist / 10f), _coins))
		{
			_missionDone = true;
			_coins += _mission.getReward();
			UI_Screen_Gameplay.instance.showMissionPassed(_mission);
			GE_GameSettings.skipMission();
		}
		
		bool offRoad = Mathf.Abs(activeCar.x - currentLevel.roadCenter(_dist)) > GE_Level.roadHalfWidth;
		
		if (isTutorial)
		{
			updateTutorial(dt, offRoad);
		}
		else if (offRoad)
		{
			if (activeCar.invincible)
			{
				setAsRespawn();
			}
			else
			{
				crash();
			}
		}
	}
	
	/// <summary>
	/// Leaving the road puts the car back and restarts the countdown; once it runs out, training is
	/// won and the game returns to the menu.
	/// </summary>
	void updateTutorial(float dt, bool offRoad)
	{
		if (tutorialPhase < 2)
		{
			if (offRoad)
			{
				setAsRespawn();
				_tutorialTimer = 0;
			}
			
			_tutorialTimer += dt;
			tutorialSecondsRemaining = Mathf.CeilToInt(tutorialSeconds - _tutorialTimer);
			
			if (tutorialSecondsRemaining <= 0)
			{
				tutorialPhase = 2;
			}
			
			return;
		}
		
		tutorialSuccessTimer += dt;
		
		if (tutorialSuccessTimer > 3f && !_tutorialWon)
		{
			_tutorialWon = true;
			GE_GameSettings.hasPlayedTutorial = true;
			UI_Screen_Gameplay.instance.tutorialWon();
		}
		
		if (tutorialSuccessTimer > 6f)
		{
			ExitToMenu(null);
		}
	}
	
	/// <summary>
	/// Ends the run: saves the record and the coins, adds the car's distance to its stats and
	/// shows the game over screen.
	/// </summary>
	void crash()
	{
		engineMode = eEngineMode.gameover;
		
		int distance = (int)_dist;
		int record = GE_GameSettings.getDistanceRecord(level);
		
		isNewRecord = record > 0 && distance > record;
		
		if (distance > record)
		{
			GE_GameSettings.setDistanceRecord(level, distance);
		}
		
		if (GE_GameSettings.canGetCoins)
		{
			GE_GameSettings.addCoins(_coins);
			GE_Analytics.AcquireCoins(_coins, "run");
		}
		
		GE_Main.instance.addCarStatsData(GE_GameSettings.selectedCar, distance / 10);
		
		MGMenuSystem.instance.openUIScreen<UI_Screen_Gameover>();
	}
	
	void LateUpdate()
	{
		gameCamera.transform.position = activeCar.transform.position + new Vector3(0, 300, -600);
		gameCamera.transform.localEulerAngles = new Vector3(20, inputTurn * 5, 0);
	}
}
