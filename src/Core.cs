/// <summary>
/// The game's settings, as the server configures them; each has a plain default here.
/// </summary>
public static class Core
{
    public static class Config
    {
        public static GuildSetting GuildSetting = new GuildSetting();
    }
}
