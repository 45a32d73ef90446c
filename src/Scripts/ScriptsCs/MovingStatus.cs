/*
 * State for the 自然寻路 id. Enter starts AI_RandomTurn on the controller and stores the handle in
 * randomTurn_C, and Exit stops the coroutine held there, the same handle that Attack stops.
 */
using UnityEngine;

public class MovingStatus : StatusBase
{
    public MovingStatus(AiPlayerController AiPlayerController)
    {
        ID = (int)AiPlayerController.AI玩家状态.自然寻路;

        aiPlayerController = AiPlayerController;
    }

    public override void Enter()    //随机转向协程
    {
        aiPlayerController.randomTurn_C = null;
        aiPlayerController.randomTurn_C = aiPlayerController.StartCoroutine(aiPlayerController.AI_RandomTurn());
    }

    public override void Stay()
    {
    }

    public override void Exit()
    {
        if (aiPlayerController.randomTurn_C != null)
        {
            aiPlayerController.StopCoroutine(aiPlayerController.randomTurn_C);
        }
    }


}
