/*
 * Fills and animates the end-of-match results screen from the rank, kill count, slice count,
 * killer name and outcome type passed to Show, then pays the reward when the player picks the
 * single or triple button. The two reward-row steps store per-source money from
 * DataPass.CaculateMoney in fields. ShowNumItem sums them into moneyNumTotal, which the click
 * handlers read later, so the call order inside Show matters. The button-pulse and edge-scroll
 * loops keep their coroutine handles, so a new Show restarts them rather than adding copies.
 * Either button destroys the displayed model, credits money, and returns to the menu after a tip
 * and a mask fade.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndUILogic : MonoSingleton<EndUILogic>
{
    public EndUIView view;
    int moneyByKill;
    int moneyBySlice;
    /// <summary>
    /// Sum of the kill and slice rewards, set in ShowNumItem and read by both click handlers, so a
    /// click credits whatever the latest Show computed.
    /// </summary>
    int moneyNumTotal;
    private Coroutine tripleBtnAni_C;//单三倍按钮动画的协程

    private Coroutine edgeMove_C;//两侧长条滚动动画的协程

    public void Show(int rankNum, int killNum, int sliceNum, string killYouPlayerName, int type)//胜利详情页面打开进行的一系列UI调整
    {

        // The single-reward button's parent stays hidden for the first 3 seconds, while the triple
        // button is already visible and pulsing.
        StartCoroutine(singleButtonAni(3));
        ShowRankImage(rankNum);
        ShowKillAndLenth(killNum, sliceNum);
        // Both reward rows must run before ShowNumItem, because it sums the two fields they set.
        ShowAddItem_1(sliceNum);
        ShowAddItem_2(killNum);
        ShowNumItem();
        ButtonRegist();
        ShowBannerInfoText(killYouPlayerName, type);
        StartTripleButtonAni(0.5f);
        StartEdgeMoveAni();
        PlayChiziAni(rankNum,sliceNum);
        //展示图标广告。
        ShowIconAD();
    }

    //注册按钮监听
    private void ButtonRegist()
    {
        UIUtil.BtnRegister(view.tripleButton, () =>
        {
            OnTripleButtonClick();
        });

        UIUtil.BtnRegister(view.singleButton, () =>
        {
            OnSingleButtonClick();
        });
    }

    private void ShowRankImage(int rank)//展示排名图片
    {
        // The rank is used directly as the list index, so rankImageList needs an entry at every
        // rank value that can be passed, including index 0 if rank 0 occurs.
        view.rankImage.sprite = view.rankImageList[rank];
    }

    private void ShowKillAndLenth(int killNum, int length)
    {
        view.killText.text = killNum + " kill";
        // A length of zero shows a death label instead of a centimetre value.
        if(length==0){
            view.lengthText.text = "死亡";    
        }else {
            view.lengthText.text = length + " cm";
        }
    }

    private void ShowBannerInfoText(string killYouPlayerName, int type)
    {
        // Type 0 names the killer, coloured through rich-text tags; type 1 is first place; type 2
        // is time up; any other type leaves the previous text in place.
        if (type == 0) view.bannerInfoText.text = "你被  <color=#0397F5>" + killYouPlayerName + "</color>  切了片";
        else if (type == 1) view.bannerInfoText.text = "恭喜你获得第1名";
        else if (type == 2) view.bannerInfoText.text = "时间结束";
    }

    private void ShowAddItem_1(int bodySliceNum)//展示加成选项条目
    {
        Text conditionText_1 = view.addItem_1.Find("conditionText").GetComponent<Text>();
        Text moneyNumText_1 = view.addItem_1.Find("moneyNum").GetComponent<Text>();
        conditionText_1.text = "身高奖励";
        // Kind 0 asks DataPass for the slice-based reward; the kill row below passes kind 1.
        moneyBySlice = MonoSingleton<DataPass>.Instance.CaculateMoney(0, bodySliceNum);
        moneyNumText_1.text = "+ " + moneyBySlice.ToString();
    }

    private void ShowAddItem_2(int killNum)
    {
        Text conditionText_2 = view.addItem_2.Find("conditionText").GetComponent<Text>();
        Text moneyNumText_2 = view.addItem_2.Find("moneyNum").GetComponent<Text>();
        conditionText_2.text = "击杀奖励";
        moneyByKill = MonoSingleton<DataPass>.Instance.CaculateMoney(1, killNum);
        moneyNumText_2.text = "+ " + moneyByKill.ToString();
    }

    private void ShowNumItem()//展示最终的单下跳动的数字
    {
        moneyNumTotal = moneyByKill + moneyBySlice;
        NumItem numItem_single = view.numItem_single.GetComponent<NumItem>();
        // Example: 20 slice money plus 30 kill money shows 50 on the single counter and 150 on the
        // triple one.
        numItem_single.CreatNum(moneyNumTotal, 1);

        NumItem numItem_triple = view.numItem_triple.GetComponent<NumItem>();
        numItem_triple.CreatNum(moneyNumTotal * 3, 1);
    }

    private void OnSingleButtonClick()
    {
        //先销毁角色模型
        Transform playModelTrans = GameObject.Find("EndPageRolePosition").transform.GetChild(0);
        // Destroys the first child under EndPageRolePosition; GameObject.Find returns null when
        // that object is absent or inactive, and this line would then throw.
        Destroy(playModelTrans.gameObject);
        // Money is credited right away; the menu page opens only after the tip, delayed by 1.25 s,
        // and then the mask fade have both completed.
        MonoSingleton<PlayerDataSave>.Instance.AddMoney(moneyNumTotal);
        
        UIUtil.ShowMoneyTips(moneyNumTotal, delay : 1.25f, onComplete : ()=>{
            MonoSingleton<TipsUILogic>.Instance.ShowMaskOneShot(1, 1, onFadeComplete : ()=>{
                MonoSingleton<PageManager>.Instance.ShowMenuPage();
            });
        });
        
        
    }
    
    private void OnTripleButtonClick()//按下三倍按钮时，生成三倍货币，以及指向主页面
    {
        //先销毁角色模型
        Transform playModelTrans = GameObject.Find("EndPageRolePosition").transform.GetChild(0);
        Destroy(playModelTrans.gameObject);
        // Same flow as the single button, but it credits and displays three times the total.
        MonoSingleton<PlayerDataSave>.Instance.AddMoney(3*moneyNumTotal);
        UIUtil.ShowMoneyTips(3*moneyNumTotal, delay : 1.25f, onComplete : ()=>{
            MonoSingleton<TipsUILogic>.Instance.ShowMaskOneShot(1, 1, onFadeComplete : ()=>{
                MonoSingleton<PageManager>.Instance.ShowMenuPage();
            });
        });
    }

    private void StartTripleButtonAni(float time)//三倍收益按钮动画
    {
        if (tripleBtnAni_C != null)
        {
            // Stopping the previous loop keeps repeated Show calls from stacking pulse coroutines.
            StopCoroutine(tripleBtnAni_C);
        }
        tripleBtnAni_C = StartCoroutine(TripleButtonAni(time));
    }

    IEnumerator singleButtonAni(float delayTime){
        view.singleButton.transform.parent.gameObject.SetActive(false);
        yield return new WaitForSeconds(delayTime);
        view.singleButton.transform.parent.gameObject.SetActive(true);
    }

    IEnumerator TripleButtonAni(float time)//三倍收益按钮动画
    {
        while (true)
        {
            // DOScale tweens run during the waits, so each half of the pulse lasts time seconds;
            // with 0.5 a full shrink-and-grow takes 1 s.
            view.tripleButton.transform.parent.DOScale(0.95f, time);
            yield return new WaitForSeconds(time);
            view.tripleButton.transform.parent.DOScale(1f, time);
            yield return new WaitForSeconds(time);
        }
    }

    private void StartEdgeMoveAni()//滚动条动画
    {
        if (edgeMove_C != null)
        {
            StopCoroutine(edgeMove_C);
        }
        edgeMove_C = StartCoroutine(LeftRightEdgeMoveAni(2));
    }

    IEnumerator LeftRightEdgeMoveAni(float speed)//左右边缘滚动
    {
        while (true)
        {
            // The left strip moves up and the right strip moves down by speed units per physics
            // step. Once either passes 1709 in its direction it snaps back to 0, so with speed 2
            // one cycle is about 855 steps.
            if (view.leftGroup.localPosition.y > 1709) view.leftGroup.localPosition = new Vector3(view.leftGroup.localPosition.x, 0, view.leftGroup.localPosition.z);
            if (view.rightGroup.localPosition.y < -1709) view.rightGroup.localPosition = new Vector3(view.rightGroup.localPosition.x, 0, view.rightGroup.localPosition.z);
            view.leftGroup.localPosition += new Vector3(0, speed, 0);
            view.rightGroup.localPosition -= new Vector3(0, speed, 0);
            yield return new WaitForFixedUpdate();
        }
    }
   //播放尺子动画
   public void PlayChiziAni(int rankNum,int sliceNum)
   {
        // Only a rank of 5 or less shows the ruler; its Y scale grows from 0 to 8 over 1.5 s, and
        // FlyAni then starts.
        if (rankNum <= 5)
        {
            view.chiziRoot.gameObject.SetActive(true);
            view.chiziRoot.localScale = new Vector3(8f, 0f, 8f);
            view.chiziRoot.DOScaleY(8f, 1.5f).OnComplete(()=>{
                FlyAni();
            });
        }
        else
        {
          view.chiziRoot.gameObject.SetActive(false);//如果排名在五名之后，则尺子隐藏
        }
       
   } 

   //播放贴图飞到右下角的动画
   public void FlyAni()
    {
        view.flyAni.gameObject.SetActive(true);
        view.flyAni.SetTrigger("Fly");

        //2.5秒结束后，关闭
        DOTween.Sequence().AppendInterval(2.5f).OnComplete(()=>{
           view.flyAni.gameObject.SetActive(false);
        });
    }

    //显示图标广告
    private void ShowIconAD()
    {
        //在右下角显示图标广告
        float xPos=Screen.width-SDKRoot.iconWidth*1.05f;
        // Example: a 1080-wide screen with 100x100 icons gives x = 1080 - 105 = 975 and y = 115;
        // the int casts below truncate toward zero.
        float yPos=SDKRoot.iconHeight*1.15f;

        MonoSingleton<NewSDKManager>.Instance.sdkRoot.ShowIconAd_Self((int)xPos,(int) yPos,"YOUR_ICON_AD_ID");
    }
}
