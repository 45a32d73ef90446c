/*
 * Empty singleton with no members beyond what MonoSingleton supplies.
 */
using UnityEngine;

public class AllCondition : MonoSingleton<AllCondition>
{
}
