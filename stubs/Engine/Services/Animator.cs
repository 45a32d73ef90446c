// Stand-in for UnityEngine.Animator: no animation, parameters and fired triggers remembered.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Plays nothing, unlike Unity; it keeps SetBool values and lists each SetTrigger name.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly List<string> triggers = new List<string>();

        public IReadOnlyList<string> firedTriggers
        {
            get { return triggers; }
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }
}
