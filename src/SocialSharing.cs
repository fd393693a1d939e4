using System;

/// <summary>
/// Shares an announcement about a player with the guild.
/// </summary>
public class SocialSharing
{
    readonly ChatManager.MessageType _type;
    readonly string _name;

    public SocialSharing(ChatManager.MessageType type, string name)
    {
        _type = type;
        _name = name;
    }

    public void Share(Action done)
    {
        ChatManager.PostToGuild(_type, _name);
        done();
    }
}
