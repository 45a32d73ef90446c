/*
 * Holds the AI name table in a static dictionary keyed by id. Load clears the dictionary and
 * treats each non-blank line as one JSON object mapped by LitJson, so an object split across lines
 * would not parse as one. func_Read_hx loads the text from the bundle asset AiPlayerNameConfig,
 * and func_Get_hx returns the entry or null.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using LitJson;
using DG.Tweening;

public class AiPlayerNameConfig
{
    static Dictionary<string, AiPlayerNameConfig> allConfig = new Dictionary<string, AiPlayerNameConfig>();
    public static Dictionary<string, AiPlayerNameConfig> AllConfig
    {
        get
        {
            return allConfig;
        }
    }

    public string id;
    public string name;
    public string job;
    public string rank;

    //两个接口func_Read_hx func_Get_hx从Json中读取或获得出某一行json，防止混淆故加此标记，不要删
    public static void func_Read_hx(AssetBundle jsonBundle)
    {
        string jsonText = jsonBundle.LoadAsset<TextAsset>("AiPlayerNameConfig").text;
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
            AiPlayerNameConfig tmp = JsonMapper.ToObject<AiPlayerNameConfig>(item);
            // Dictionary.Add throws on a repeated id, leaving the table holding only the lines
            // read so far.
            allConfig.Add(tmp.id, tmp);
        }
    }

    public static AiPlayerNameConfig func_Get_hx(string id)
    {
        AiPlayerNameConfig f;
        if (allConfig.TryGetValue(id, out f))
        {
            return f;
        }
        return null;
    }
}
