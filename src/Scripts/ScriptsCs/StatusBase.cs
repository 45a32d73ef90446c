/*
 * Base for the AI states, with no-op Enter, Stay and Exit hooks and an ID compared against AI玩家状态
 * values cast to int.
 */
using UnityEngine;

public class StatusBase
{
    public int ID { get; set; }
    public AiPlayerController aiPlayerController { get; set; }
    public StatusMachine statusMachine { get; set; }

    public virtual void Enter()
    {
    }
    public virtual void Stay()
    {
    }
    public virtual void Exit()
    {
    }
}
