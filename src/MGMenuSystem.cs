/*
 * Menu subsystem with a static instance. init stores this object before running the base setup, so
 * instance stays null until init has run.
 */
using System;
using UnityEngine;

/// <summary>
/// MG menu system controls and organizes the different menus of a game.
/// Use it to control information and assets at a menu level.
/// </summary>
public class MGMenuSystem : MGCoreSystem
{
    //*** SINGLETON CONSTRUCTION ***
    static MGMenuSystem _instance;

    public static MGMenuSystem instance
    {
        get { return _instance; }
    }

    public override void init()
    {
        _instance = this;

        base.init();
    }

    public Camera uiCam;

    MGUIScreenBase _currentScreen;
    Type _previousScreen;
    bool _inputCaptured;

    public MGUIScreenBase getCurrentScreen()
    {
        return _currentScreen;
    }

    public T openUIScreen<T>(string inData = "") where T : MGUIScreenBase
    {
        return (T)openUIScreen(typeof(T), inData);
    }

    /// <summary>
    /// Closes the current screen and opens a new one of the given type, passing inData to it.
    /// </summary>
    public MGUIScreenBase openUIScreen(Type inType, string inData = "")
    {
        if (_currentScreen != null)
        {
            if (_currentScreen.validInScreenNavTrail)
            {
                _previousScreen = _currentScreen.GetType();
            }

            _currentScreen.closeScreen();
            _currentScreen.destruct();
        }

        GameObject go = new GameObject(inType.Name);
        go.transform.SetParent(transform, false);

        _currentScreen = (MGUIScreenBase)go.AddComponent(inType);
        _currentScreen.screenData = inData;
        _currentScreen.init();
        _currentScreen.openScreen();

        return _currentScreen;
    }

    /// <summary>
    /// Opens the last screen that belongs to the navigation trail.
    /// </summary>
    public void openPreviousScreen()
    {
        if (_previousScreen != null)
        {
            openUIScreen(_previousScreen);
        }
    }

    /// <summary>
    /// Passes touches and the back key to the current screen. Returns true while the touch that
    /// went down landed on one of the screen's interactive objects.
    /// </summary>
    public bool handleUserInput()
    {
        MGUIScreenBase screen = _currentScreen;

        if (screen == null)
        {
            return false;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            screen.handleBackKey();
        }

        Vector3 tPosition = uiCam.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            _inputCaptured = screen.handleDown(0, tPosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            screen.handleUp(0, tPosition);

            bool captured = _inputCaptured;
            _inputCaptured = false;
            return captured;
        }
        else if (Input.GetMouseButton(0))
        {
            screen.handleMove(0, tPosition);
        }

        return _inputCaptured;
    }
}
