using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The game's strings, read from the data file Resources/strings.json. t(key, "@name", value, …)
/// replaces each placeholder with the value that follows it; an unknown key reads as itself.
/// </summary>
public static class Locale
{
    static Dictionary<string, string> _strings;

    public static string t(string key, params object[] replacements)
    {
        if (_strings == null)
            _strings = JsonSerializer.Deserialize<Dictionary<string, string>>(Resources.Load<TextAsset>("strings").text);
        string text;
        if (!_strings.TryGetValue(key, out text))
            text = key;
        for (int i = 0; i + 1 < replacements.Length; i += 2)
            text = text.Replace(replacements[i].ToString(), replacements[i + 1].ToString());
        return text;
    }
}
