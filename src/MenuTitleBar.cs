using UnityEngine;

/// <summary>
/// The bar at the top of a screen: its title and one button.
/// </summary>
public class MenuTitleBar : MonoBehaviour
{
    public enum ButtonType
    {
        LIST,
    }

    public TextContent title_TC;
    public Button button;

    public void SetTitle(string title)
    {
        title_TC.Text = title;
    }

    /// <summary>
    /// Shows the button with its title; tapping it runs onTap. The type and the slot choose its
    /// art, which this layout does not draw.
    /// </summary>
    public void EnableButton(string title, ButtonType type, VoidDelegate onTap, int slot)
    {
        button.gameObject.SetActive(true);
        SetButtonTitle(title);
        button.onTap = onTap;
    }

    public void SetButtonTitle(string title)
    {
        button.GetComponentInChildren<TextContent>().Text = title;
    }
}
