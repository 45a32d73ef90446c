/*
 * Gives game code one persistent entry point for level events and video ads. Each call is
 * forwarded to the sdkRoot component. Before an ad is shown, the caller's callbacks are written
 * into static fields of SDKRoot, where the ad result later finds them. Those fields are static and
 * are overwritten on every show, so only the callbacks of the latest request of each kind stay
 * registered.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class NewSDKManager : MonoSingleton<NewSDKManager>
{
    /// <summary>
    /// The enum's numeric value is the action id itself: the show methods cast it to int and pass
    /// its decimal text to sdkRoot.
    /// </summary>
    public enum CsjRewardVideoActionID
    {
        激励视频 = 916208168
    }

    public enum CsjFullVideoActionID
    {
        全屏视频 = 916208443
    }

    /// <summary>
    /// These switches are copied from sdkConfig once, when the class is first used, so later
    /// changes to sdkConfig do not reach them; nothing in this class reads them.
    /// </summary>
    public static bool csjSwitch = sdkConfig.csjSwitch;

    public static bool reYunSwitch = sdkConfig.reYunSwtch;

    public static bool upArpuSwitch = sdkConfig.upArpu;

    public static bool upltvSwitch = sdkConfig.upltvSwitch;

    public static bool appFlyerSwitch = sdkConfig.appFlyerSwitch;

    public static bool umengSwitch = sdkConfig.umengSwitch;

    public static bool iconSelfSwitch = sdkConfig.iconSelfSwitch;

    public SDKRoot sdkRoot;

    void Awake()
    {
        // Keeps the manager alive across scene loads, so sdkRoot and the stored callbacks outlive
        // the scene that created them.
        DontDestroyOnLoad(this.transform);
    }
    /// <summary>
    /// The three level methods only forward the id to sdkRoot, which must be assigned in the
    /// Inspector before any of them is called.
    /// </summary>
    public void LevelStart(string id)
    {
            sdkRoot.UmengStartLevel(id);
    }

    public void LevelFinish(string id)
    {
            sdkRoot.UmengFinishLevel(id);
    }

    public void LevelFail(string id)
    {
            sdkRoot.UmengFailLevel(id);
    }


    //穿山甲
    #region 穿山甲


    public void CsjShowRewardVideo(CsjRewardVideoActionID action, UnityAction complete, UnityAction loadFail, UnityAction playError)
    {
        // Each callback slot is replaced, not added to, so a callback from an earlier request will
        // not fire for this one.
        SDKRoot.rewardVideoComplete = null;
        SDKRoot.rewardVideoComplete = complete;
        SDKRoot.rewardVideoLoadFail = null;
        SDKRoot.rewardVideoLoadFail = loadFail;
        SDKRoot.rewardVideoPlayError = null;
        SDKRoot.rewardVideoPlayError = playError;
            // Casting to int turns the enum into its numeric value, and that value's ToString text
            // is the id sdkRoot receives.
            sdkRoot.ShowRewardVideo(((int)action).ToString());
        
    }


    public void CsjShowFullScreenVideo(CsjFullVideoActionID action, UnityAction complete, UnityAction loadFail, UnityAction close, UnityAction skip)
    {
        SDKRoot.fullScreenVideoComplete = null;
        SDKRoot.fullScreenVideoComplete = complete;
        SDKRoot.fullScreenVideoLoadFail = null;
        SDKRoot.fullScreenVideoLoadFail = loadFail;
        SDKRoot.fullScreenVideoClose = null;
        SDKRoot.fullScreenVideoClose = close;
        SDKRoot.fullScreenVideoSkip = null;
        SDKRoot.fullScreenVideoSkip = skip;
        sdkRoot.ShowFullScreenVideo(((int)action).ToString());
        
    }

    #endregion

    #region arpu


    public void ArpuShowRewardVideo(UnityAction closed, UnityAction loadFail, UnityAction playFail, UnityAction playEnd)
    {
        // When the video isn't ready, a load is started and loadFail runs at once, synchronously.
        // The other callbacks are not stored on this path, so loadFail must not be null.
        if (!sdkRoot.IsRewardVideoReady_arpu())
        {
            Debug.Log("==>arpu: 激励视频还未下载完毕");
            sdkRoot.LoadArpuRewardVideo();
            loadFail();
        }
        else
        {
            // Only on the ready path are all four callbacks stored, and they are stored before the
            // show call so they are in place when the result comes back.
            SDKRoot.rewardVideoClosed_arpu = null;
            SDKRoot.rewardVideoClosed_arpu = closed;
            SDKRoot.rewardVideoLoadFail_arpu = null;
            SDKRoot.rewardVideoLoadFail_arpu = loadFail;
            SDKRoot.rewardVideoPlayFail_arpu = null;
            SDKRoot.rewardVideoPlayFail_arpu = playFail;
            SDKRoot.rewardVideoPlayEnd_arpu = null;
            SDKRoot.rewardVideoPlayEnd_arpu = playEnd;
            sdkRoot.ArpuShowRewardVideo();
        }
    }

    public void ArpuShowFullVideo(UnityAction closed, UnityAction loadFail, UnityAction playFail, UnityAction playEnd)
    {
        // Same ready check as the reward video: if the video isn't ready, a load starts and
        // failure is reported immediately.
        if (!sdkRoot.IsFullVideoReady_arpu())
        {
            Debug.Log("==>arpu: 全屏视频还未下载完毕");
            sdkRoot.LoadArpuFullVideo();
            loadFail();
        }
        else
        {
            SDKRoot.fullScreenVideoClosed_arpu = null;
            SDKRoot.fullScreenVideoClosed_arpu = closed;
            SDKRoot.fullScreenVideoLoadFail_arpu = null;
            SDKRoot.fullScreenVideoLoadFail_arpu = loadFail;
            SDKRoot.fullScreenVideoPlayFail_arpu = null;
            SDKRoot.fullScreenVideoPlayFail_arpu = playFail;
            SDKRoot.fullScreenVideoPlayEnd_arpu = null;
            SDKRoot.fullScreenVideoPlayEnd_arpu = playEnd;
            sdkRoot.ArpuShowFullVideo();
        }
    }

    #endregion
}
