// Stand-in engine (not Unity): ScriptableObject and StateMachineBehaviour, data objects outside any GameObject.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
