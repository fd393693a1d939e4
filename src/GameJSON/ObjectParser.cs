using System.Text.Json;

namespace GameJSON
{
    /// <summary>
    /// Reads the game's objects from the server's JSON.
    /// </summary>
    public static class ObjectParser
    {
        public static Card ParseCard(string json)
        {
            return JsonSerializer.Deserialize<Card>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
