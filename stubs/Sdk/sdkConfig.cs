// Stand-in for sdkConfig (the ad/analytics SDK's switches): every network is off here.
public static class sdkConfig
{
    public static readonly bool csjSwitch = false;
    public static readonly bool reYunSwtch = false;
    public static readonly bool upArpu = false;
    public static readonly bool upltvSwitch = false;
    public static readonly bool appFlyerSwitch = false;
    public static readonly bool umengSwitch = false;
    public static readonly bool iconSelfSwitch = false;
}
