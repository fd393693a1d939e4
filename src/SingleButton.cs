using ResourcesManager;
using UnityEngine;

/// <summary>
/// A button with one title on a sprite.
/// </summary>
public class SingleButton : Button
{
    public TextContent title_TC;
    public TextMesh title_TM;
    public tk2dSprite spriteTexture;

    public static SingleButton Create(Transform parent)
    {
        return PrefabLoader.Load<SingleButton>(PrefabLoader.ID.SingleButton_Prefab, parent);
    }

    public void SetUp(string title)
    {
        title_TC.Text = title;
    }
}
