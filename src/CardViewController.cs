using System;

/// <summary>
/// Shows a card over the screen: its level, attack, hp and recover. Closing it calls onClose.
/// </summary>
public static class CardViewController
{
    /// <summary>
    /// icon is the icon that was tapped to open the card; option holds the pop-up's extra
    /// settings, none here.
    /// </summary>
    public static void PopUp(Card card, CardIcon icon, Action onClose, object option)
    {
        var builder = new DialogBuilder();
        builder.SetTitle(Locale.t("MENU_40"));
        builder.SetMessage(Locale.t("CARD_INFO", "@level", card.level, "@attack", card.attack, "@hp", card.hp, "@recover", card.recover));
        builder.AddButton(Locale.t("LABEL_CLOSE"), onClose);
        builder.Show();
    }
}
