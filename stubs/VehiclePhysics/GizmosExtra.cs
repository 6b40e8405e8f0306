// Stand-in for the vehicle-physics library: GizmosExtra (editor gizmos; nothing is drawn).
using UnityEngine;

public static class GizmosExtra
{
	public static void DrawWireCylinder(Vector3 pos, Vector3 dir, float radius, float height) { }
}
