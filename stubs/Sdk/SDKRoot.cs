// Stand-in for SDKRoot (the ad/analytics SDK): no network is reached; events are logged, no video is ever ready, a show answers through its load-fail callback.
using UnityEngine;
using UnityEngine.Events;

public class SDKRoot : MonoBehaviour
{
    public static float iconWidth = 150f;
    public static float iconHeight = 150f;

    public static UnityAction rewardVideoComplete;
    public static UnityAction rewardVideoLoadFail;
    public static UnityAction rewardVideoPlayError;

    public static UnityAction fullScreenVideoComplete;
    public static UnityAction fullScreenVideoLoadFail;
    public static UnityAction fullScreenVideoClose;
    public static UnityAction fullScreenVideoSkip;

    public static UnityAction rewardVideoClosed_arpu;
    public static UnityAction rewardVideoLoadFail_arpu;
    public static UnityAction rewardVideoPlayFail_arpu;
    public static UnityAction rewardVideoPlayEnd_arpu;

    public static UnityAction fullScreenVideoClosed_arpu;
    public static UnityAction fullScreenVideoLoadFail_arpu;
    public static UnityAction fullScreenVideoPlayFail_arpu;
    public static UnityAction fullScreenVideoPlayEnd_arpu;

    public bool iconAdShown { get; private set; }

    public void UmengStartLevel(string level)
    {
        Debug.Log("SDK: level start " + level);
    }

    public void UmengFinishLevel(string level)
    {
        Debug.Log("SDK: level finish " + level);
    }

    public void UmengFailLevel(string level)
    {
        Debug.Log("SDK: level fail " + level);
    }

    public void ShowIconAd_Self(int x, int y, string id)
    {
        Debug.Log("SDK: icon ad " + id + " shown at " + x + ", " + y);
        iconAdShown = true;
    }

    public void CloseIconAd_Self()
    {
        iconAdShown = false;
    }

    public void ShowRewardVideo(string id)
    {
        Debug.Log("SDK: reward video " + id + " requested, none can load");
        Answer(rewardVideoLoadFail);
    }

    public void ShowFullScreenVideo(string id)
    {
        Debug.Log("SDK: full screen video " + id + " requested, none can load");
        Answer(fullScreenVideoLoadFail);
    }

    public bool IsRewardVideoReady_arpu()
    {
        return false;
    }

    public bool IsFullVideoReady_arpu()
    {
        return false;
    }

    public void LoadArpuRewardVideo()
    {
        Debug.Log("SDK: arpu reward video load requested");
    }

    public void LoadArpuFullVideo()
    {
        Debug.Log("SDK: arpu full video load requested");
    }

    public void ArpuShowRewardVideo()
    {
        Debug.Log("SDK: arpu reward video requested, none can load");
        Answer(rewardVideoLoadFail_arpu);
    }

    public void ArpuShowFullVideo()
    {
        Debug.Log("SDK: arpu full video requested, none can load");
        Answer(fullScreenVideoLoadFail_arpu);
    }

    private static void Answer(UnityAction loadFail)
    {
        if (loadFail != null)
        {
            loadFail();
        }
    }
}
