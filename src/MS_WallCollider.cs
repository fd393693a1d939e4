/*
 * Stores the wall's width and height, runs the base setup, then assigns layer 27.
 */
using UnityEngine;


public class MS_WallCollider : MS_Collider
{
    public void Init(float width, float height)
    {
        this.width = width;
        this.height = height;
        _Init();
        this.gameObject.layer = 27;

    }
}
