using UnityEngine;

/// <summary>
/// A figure shown in the title bar beside its icon, such as "members / maximum".
/// </summary>
public class MenuTitleBarSize : MonoBehaviour
{
    public TextContent size_TC;
    public tk2dSprite icon;
    public string iconName;

    /// <summary>
    /// Shows the text beside the named icon. The icon is a blank placeholder, so neither its art
    /// nor its highlight is drawn.
    /// </summary>
    public void Setup(string text, string iconName, bool highlight)
    {
        size_TC.Text = text;
        this.iconName = iconName;
    }
}
