using System.Collections.Generic;

/// <summary>
/// Keeps the guild's chat channel. Announcements are posted to it as their kind's text.
/// </summary>
public static class ChatManager
{
    public enum MessageType
    {
        A_PRESIDENT_ASSIGN,
        A_PRESIDENT_RETIRE,
    }

    public static readonly List<string> guildChannel = new List<string>();

    public static void PostToGuild(MessageType type, string name)
    {
        string message = Locale.t("CHAT_" + type, "@name", name);
        guildChannel.Add(message);
        UnityEngine.Debug.Log("[guild chat] " + message);
    }
}
