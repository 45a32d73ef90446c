/*
 * Stateless helpers for UI scripts. Most forward to other singletons (menu sound, tips, the shake
 * switch in DataPass) or to Unity calls; the rest are small maths for colours, rotations and
 * curves.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class UIUtil
{
    //注册按钮，先清掉旧的监听，点击时播放按钮音效
    public static void BtnRegister(Button btn, UnityAction action)
    {
        // Clearing first means registering the same button again replaces its handler instead of
        // stacking a second one; it also drops any listener added elsewhere.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            MonoSingleton<SoundManagerMenu>.Instance.PlayButtonSound();
            action();
        });
    }

    public static void ShowTips(float time, string text)
    {
        MonoSingleton<TipsUILogic>.Instance.ShowTipsOneShot(text, time);
    }

    public static void ShowMoneyTips(int num, float delay, UnityAction onComplete)
    {
        MonoSingleton<TipsUILogic>.Instance.ShowMoneyTipsOneShot(num, delay, onComplete);
    }

    //职业颜色
    public static Color GetTextColor(Job job)
    {
        // The default branch covers 茄子 and any value outside the enum.
        switch (job)
        {
            case Job.胡萝卜:
                return new Color(1f, 0.5f, 0f, 1f);
            case Job.黄瓜:
                return new Color(0.3f, 0.8f, 0.2f, 1f);
            case Job.火腿:
                return new Color(1f, 0.45f, 0.7f, 1f);
            default:
                return new Color(0.6f, 0.3f, 0.85f, 1f);
        }
    }

    public static void SetSprite(Image image, string atlas, string name)
    {
        // Loads from the path atlas/name under a Resources folder; if nothing is found, the image
        // gets a null sprite.
        image.sprite = Resources.Load<Sprite>(atlas + "/" + name);
    }

    public static Vector3 LookDirectionToRotation(Vector3 direction)
    {
        return Quaternion.LookRotation(direction).eulerAngles;
    }

    public static void PhoneVibrate()
    {
        if (MonoSingleton<DataPass>.Instance.shakeSwitch)
        {
            Handheld.Vibrate();
        }
    }

    public static void SetTransformNormal(Transform trans)
    {
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
    }

    //二阶贝塞尔曲线
    public static Vector3 BezierCurve(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        // t = 0 gives p0 and t = 1 gives p2. At t = 0.5 the weights are 0.25, 0.5 and 0.25, so p1
        // pulls the curve toward itself without being reached. t is not clamped.
        return p0 * ((1 - t) * (1 - t)) + p1 * (2 * t * (1 - t)) + p2 * (t * t);
    }
}
