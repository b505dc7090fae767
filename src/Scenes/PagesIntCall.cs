// Editor stand-in (not game code): the int argument a prefab's persistent onClick call stores, as in BuyCoin(300).
using UnityEngine;

namespace SnakeBalls.Scenes
{
    /// <summary>
    /// Calls target.method(argument) when its Button is clicked. The target is a component in the
    /// same prefab, so a copy of the prefab calls the copy's component.
    /// </summary>
    public class PersistentIntCall : MonoBehaviour
    {
        public Component target;
        public string method;
        public int argument;

        public void Call()
        {
            target.GetType().GetMethod(method, new[] { typeof(int) }).Invoke(target, new object[] { argument });
        }
    }
}
