/*
 * Loads role definitions from a JSON-lines text asset in Resources. LitJson maps each line's
 * object onto the public fields, and entries are kept by numeric id in a static dictionary that
 * all callers share.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class RoleConfig : MonoBehaviour
{
    public string id; //关卡id
    public string levelName; //关卡名字
    public string des; //描述
    public string picture; //预览图地址

    private static Dictionary<int, RoleConfig> allConfig = new Dictionary<int, RoleConfig>();
    public static Dictionary<int, RoleConfig> AllConfig
    {
        get { return allConfig; }
    }

    public static void func_Read_hx()
    {
        TextAsset textAsset = Resources.Load("JsonConfig/RoleConfig") as TextAsset;
        Load(textAsset.text);
    }

    public static void func_Read_hx_English()
    {
        TextAsset textAsset = Resources.Load("JsonConfig/RoleConfig_En") as TextAsset;
        Load(textAsset.text);
    }

    public static void Load(string jsonStr)
    {
        // Each load replaces the earlier entries, and blank lines are skipped. A duplicate id
        // makes Dictionary.Add throw, and a non-numeric id makes int.Parse throw.
        allConfig.Clear();
        string[] strarr = jsonStr.Split('\n');
        for (int i = 0; i < strarr.Length; i++)
        {
            if (strarr[i] == null || strarr[i].Trim().Length == 0) { continue; }
            RoleConfig config = JsonMapper.ToObject<RoleConfig>(strarr[i]);
            allConfig.Add(int.Parse(config.id), config);
        }
    }

    public static RoleConfig func_Get_hx(int id)
    {
        RoleConfig temp = null;
        // An unknown id returns null.
        if (allConfig.TryGetValue(id, out temp))
            return temp;
        return null;
    }

    public static bool func_IsLegion_hx(int id)
    {
        if (allConfig.ContainsKey(id))
            return true;
        return false;
    }
}
