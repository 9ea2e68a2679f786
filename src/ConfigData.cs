using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The game's config tables, read once from Resources/Config/ConfigData on first access.
/// Rows are indexed as the callers do: hero, pet, relic and skill rows by level (from 1), weapon
/// rows by hero*3+weapon, stage and level, skill damage rows by damage id (DataManager.GetSkillDamageId)
/// and level, skill cost rows by hero*3+skill and level, drop rows by chapter and chapter+1.
/// An index the file has no row for holds null.
/// </summary>
public class ConfigData
{
    private static ConfigData instance;

    public List<List<Hero_Data>> roleConfigData;
    public List<List<Pet_Data>> petConfigData;
    public List<List<List<Equip_Data>>> equipConfigData;
    public List<List<HallowData>> hallowConfigData;
    public List<List<SkillDamdge>> skillDamageConfigData;
    public List<List<SkillLevelUp_Data>> skillUpConfigData;
    public List<List<StageProduce_Data>> levelProduceConfigData;
    public Dictionary<int, GiftData> giftConfigData;

    public static ConfigData Instance()
    {
        if (instance == null)
        {
            instance = new ConfigData();
            instance.Load(Resources.Load<TextAsset>("Config/ConfigData").text);
        }
        return instance;
    }

    void Load(string text)
    {
        JsonData data = JsonMapper.ToObject(text);
        roleConfigData = Table(data["roleConfigData"], Rows<Hero_Data>);
        petConfigData = Table(data["petConfigData"], Rows<Pet_Data>);
        equipConfigData = Table(data["equipConfigData"], stages => Table(stages, Rows<Equip_Data>));
        hallowConfigData = Table(data["hallowConfigData"], Rows<HallowData>);
        skillDamageConfigData = Table(data["skillDamageConfigData"], Rows<SkillDamdge>);
        skillUpConfigData = Table(data["skillUpConfigData"], Rows<SkillLevelUp_Data>);
        levelProduceConfigData = Table(data["levelProduceConfigData"], Rows<StageProduce_Data>);
        giftConfigData = new Dictionary<int, GiftData>();
        foreach (string key in data["giftConfigData"].Keys)
        {
            giftConfigData.Add(int.Parse(key), Row<GiftData>(data["giftConfigData"][key]));
        }
    }

    /// <summary>
    /// Puts each entry of a JSON object keyed by index at that index of a list.
    /// </summary>
    static List<T> Table<T>(JsonData entries, Func<JsonData, T> read)
    {
        List<T> list = new List<T>();
        foreach (string key in entries.Keys)
        {
            int index = int.Parse(key);
            while (list.Count <= index)
            {
                list.Add(default(T));
            }
            list[index] = read(entries[key]);
        }
        return list;
    }

    static List<T> Rows<T>(JsonData rows)
    {
        return Table(rows, Row<T>);
    }

    static T Row<T>(JsonData row)
    {
        return JsonMapper.ToObject<T>(row.ToJson());
    }
}
