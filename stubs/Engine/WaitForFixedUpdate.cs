// Stand-in for UnityEngine.WaitForFixedUpdate: resumes at the next step.
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
