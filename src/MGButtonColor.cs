/*
 * A button variant that shows its pressed state by tinting its mesh between two colours rather
 * than switching frames.
 */
using UnityEngine;

public class MGButtonColor : MGButton
{
    public Color normalColor;
    public Color pressedColor;

    protected MeshFilter mf;
    
    public void InitButton(System.Action<MGUIInteraction> callback, Color normalColor, Color pressedColor, string stringVal, int intVal)
    {
        if (mf == null)
        {
            mf = GetComponent<MeshFilter>();
        }

        this.normalColor = normalColor;
        this.pressedColor = pressedColor;

        // The normal colour is applied before the base setup. The MeshFilter is found first
        // because SetState uses it.
        SetState(false);

        base.InitButton(callback, stringVal, intVal);
    }

    protected override void SetState(bool pressed)
    {
        MGMeshUtil.setMeshColor(mf, pressed ? pressedColor : normalColor);
    }
}
