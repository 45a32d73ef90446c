// Stand-in for UnityEngine.Behaviour.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledSelf = true;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value)
                {
                    return;
                }
                enabledSelf = value;
                MonoBehaviour mono = this as MonoBehaviour;
                if ((object)mono != null && gameObject.activeInHierarchy && World.building == 0)
                {
                    if (value)
                    {
                        World.Enable(mono);
                    }
                    else
                    {
                        World.Disable(mono);
                    }
                }
            }
        }
    }
}
