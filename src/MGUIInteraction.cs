/*
 * Carries the data for one UI touch interaction: the phase it reached, the touch positions, values
 * passed along to a handler, and the handler to call.
 */
using UnityEngine;

public class MGUIInteraction
{
    public enum interactionPhase
    {
		none = 0,
        down,
        downOutside,
        up,
        upOutside,
        move,
        moveOutside,
		all
    }

    // Interaction hook
    public interactionPhase currentPhase;

    public MonoBehaviour sourceObject;

    public System.Action<MGUIInteraction> methodCall;
    public string methodInvoke = string.Empty;

    /// <summary>
    /// -1 until a touch is assigned.
    /// </summary>
    public int touchID = -1;

    public int intVal = 0;
    public string stringVal = string.Empty;

    public MGBaseObject parentObj;

    public Vector3 touchPosition = Vector3.zero;
    public Vector3 deltaTouchPosition = Vector3.zero;

    public interactionPhase triggerPhase = interactionPhase.none;

    public bool canFallThrough = false;

    public BoxCollider collider;
}
