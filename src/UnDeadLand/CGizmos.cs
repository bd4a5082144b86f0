/*
 * Sets the gizmo color, which stays set for later gizmo calls, then draws a solid sphere.
 */
namespace UnDeadLand
{
    public static class CGizmos
    {
        public static void Sphere(UnityEngine.Vector3 pPos, UnityEngine.Color pColor, string pLabel, float pRadius = 0.1f)
        {

            UnityEngine.Gizmos.color = pColor;

            UnityEngine.Gizmos.DrawSphere(pPos, pRadius);
        }
    }
}
