/*
 * Holds the unlock event table in a static dictionary keyed by id. Load clears any previous table
 * and fills it from text where each non-blank line is one JSON object read with LitJson.
 * func_Read_hx takes the text from the bundle asset UnlockEventConfig, and func_Get_hx returns the
 * entry for an id or null when it is absent.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;
using LitJson;

public class UnlockEventConfig
{
    static Dictionary<string, UnlockEventConfig> allConfig = new Dictionary<string, UnlockEventConfig>();
    public static Dictionary<string, UnlockEventConfig> AllConfig
    {
        get
        {
            return allConfig;
        }
    }

    public string id;
    public string eventID;
    public string eventType;
    public string value;
    public string text;

    //两个接口func_Read_hx func_Get_hx从Json中读取或获得出某一行json，防止混淆故加此标记，不要删
    public static void func_Read_hx(AssetBundle jsonBundle)
    {
        string jsonText = jsonBundle.LoadAsset<TextAsset>("UnlockEventConfig").text;
        Load(jsonText);
    }
    public static void Load(string jsonStr)
    {
        allConfig.Clear();
        string[] jsonStrs = jsonStr.Split('\n');
        foreach (string item in jsonStrs)
        {
            if (item == null || item.Trim().Length == 0)
            {
                continue;
            }
            UnlockEventConfig tmp = JsonMapper.ToObject<UnlockEventConfig>(item);
            // A repeated id makes Dictionary.Add throw.
            allConfig.Add(tmp.id, tmp);
        }
    }

    public static UnlockEventConfig func_Get_hx(string id)
    {
        UnlockEventConfig f;
        if (allConfig.TryGetValue(id, out f))
        {
            return f;
        }
        return null;
    }
}
