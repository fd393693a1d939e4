using UnityEngine;

/// <summary>
/// A menu icon: the icon type's placeholder sprite (the art is not in this code).
/// </summary>
public class MenuIcon : MonoBehaviour
{
    public enum IconType
    {
        REWARD,
        REWARD_STAMINA,
        REWARD_ENERGY,
        REWARD_ARENA_STAMINA,
    }

    public static MenuIcon Create(IconType type, Transform parent)
    {
        var icon = new GameObject("MenuIcon " + type);
        icon.transform.parent = parent;
        icon.transform.localPosition = Vector3.zero;
        icon.AddComponent<tk2dSprite>();
        return icon.AddComponent<MenuIcon>();
    }
}
