using System;
using UnityEngine;

/// <summary>
/// A tappable object. The input system reports a finger on its collider through these delegates;
/// a tap runs onTap, and a disabled collider takes no tap.
/// </summary>
public class Button : MonoBehaviour
{
    public VoidDelegate onTap;
    public VoidDelegate onLongTap;
    public Action<Vector2> onFingerUp;
    public Action<Vector2> onFingerMove;
    public VoidDelegate onLeave;

    public void Tap()
    {
        if (collider != null && !collider.enabled)
            return;
        if (onTap != null)
            onTap();
    }
}
