using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The monster skins, read from the skin table Resources/monster_skins.json (skin id: monster id).
/// </summary>
public class MonsterSkinManager
{
    static MonsterSkinManager _instance;
    readonly Dictionary<int, int> _monsterIds = JsonSerializer.Deserialize<Dictionary<int, int>>(Resources.Load<TextAsset>("monster_skins").text);

    public static MonsterSkinManager GetInstance()
    {
        if (_instance == null)
            _instance = new MonsterSkinManager();
        return _instance;
    }

    public int GetMonsterIdWithSkinId(int skinId)
    {
        return _monsterIds[skinId];
    }
}
