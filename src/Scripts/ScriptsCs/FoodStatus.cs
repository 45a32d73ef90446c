/*
 * State registered under the 吃食物 id; its hooks are empty, so switching to it starts and stops
 * nothing.
 */
using UnityEngine;

public class FoodStatus : StatusBase
{
    public FoodStatus(AiPlayerController AiPlayerController)
    {
        ID = (int)AiPlayerController.AI玩家状态.吃食物;

        aiPlayerController = AiPlayerController;
    }

    public override void Enter()
    {
    }

    public override void Stay()
    {
    }

    public override void Exit()
    {
    }


}
