/*
 * Holds the three AI states for one controller and tracks which one is current, starting in the
 * moving state.
 */
using System.Collections.Generic;

public class StatusMachine
{
    public AttackStatus attack;
    public FoodStatus food;
    public MovingStatus move;

    public StatusBase currentStatus;

    private List<StatusBase> list;

    public StatusMachine(AiPlayerController aiPlayerMove)
    {
        attack = new AttackStatus(aiPlayerMove);
        food = new FoodStatus(aiPlayerMove);
        move = new MovingStatus(aiPlayerMove);

        list = new List<StatusBase>();
        list.Add(attack);
        list.Add(food);
        list.Add(move);

        // The constructor enters the moving state itself, so the random-turn coroutine starts as
        // soon as the machine is built.
        currentStatus = move;
        move.Enter();

    }



    //现有状态机切换
    //咨询：是否退出上个状态（主要是布尔值的更改，和协程的关闭）
    public void ChageStatus(AiPlayerController.AI玩家状态 status, bool isExitLastStatus)
    {
        // With false, the old state's coroutines keep running.
        if (isExitLastStatus)
        {
            currentStatus.Exit();
        }

        // If no state's ID matches, nothing is entered and currentStatus is unchanged.
        for (int i = 0; i < list.Count; i++)
        {
            //根据切换过来的状态，进行查找，切入执行对应状态
            if ((int)status == list[i].ID)
            {
                list[i].Enter();
                currentStatus = list[i];
                break;
            }
        }
    }
}
