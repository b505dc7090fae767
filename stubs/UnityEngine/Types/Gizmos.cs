// Stand-in engine (not Unity): UnityEngine.Gizmos; nothing is drawn here.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
