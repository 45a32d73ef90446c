/*
 * State for the 普通攻击 id. Enter starts aiPlayerMove.FireCor on the controller with the controller's
 * transform and keeps the handle in cFire, so Exit can stop that coroutine when a handle is
 * present.
 */
using UnityEngine;

public class AttackStatus : StatusBase
{
    public AttackStatus(AiPlayerController AiPlayerController)
    {
        ID = (int)AiPlayerController.AI玩家状态.普通攻击;

        aiPlayerController = AiPlayerController;
    }

    public override void Enter()
    {
        aiPlayerController.cFire = null;
        aiPlayerController.cFire = aiPlayerController.StartCoroutine(aiPlayerController.aiPlayerMove.FireCor(aiPlayerController.transform));    //Ai攻击

    }

    public override void Stay()
    {
    }

    public override void Exit()
    {
        if (aiPlayerController.cFire != null)
        {
            aiPlayerController.StopCoroutine(aiPlayerController.cFire);
        }
    }


}
