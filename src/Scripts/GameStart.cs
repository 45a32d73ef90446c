/*
 * Start runs as a coroutine: it waits for the json bundle at AssetManager's path, reads both
 * config tables from it, then has the menu load the game.
 */
using System.Collections;
using UnityEngine;

//读取配置后开始加载游戏
public class GameStart : MonoBehaviour
{
    IEnumerator Start()
    {
        AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(MonoSingleton<AssetManager>.Instance.path + "/json.ab");
        yield return request;
        AiPlayerNameConfig.func_Read_hx(request.assetBundle);
        UnlockEventConfig.func_Read_hx(request.assetBundle);
        MonoSingleton<MenuUILogic>.Instance.LoadGame();
    }
}
