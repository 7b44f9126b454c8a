/*
 * Menu subsystem with a static instance. init stores this object before running the base setup, so
 * instance stays null until init has run.
 */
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
}
