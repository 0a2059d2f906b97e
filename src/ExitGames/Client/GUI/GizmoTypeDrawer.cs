/*
 * Draws one Unity gizmo of a chosen shape, color and size at a point. Gizmos.color is set before
 * the switch and stays set after the call returns.
 */
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using ExitGames.Client.Photon;

namespace ExitGames.Client.GUI
{
    public class GizmoTypeDrawer
    {
        public static void Draw(Vector3 center, GizmoType type, Color color, float size)
        {
            Gizmos.color = color;
            switch (type)
            { 
                case GizmoType.Cube:
                    Gizmos.DrawCube(center, Vector3.one*size);
                    break;
                case GizmoType.Sphere:
                    // Size is halved into a radius so a sphere spans the same width as a cube of
                    // equal size; for example, size 2 gives radius 1.
                    Gizmos.DrawSphere(center, size*0.5f);
                    break;
                case GizmoType.WireCube:
                    Gizmos.DrawWireCube(center, Vector3.one*size);
                    break;
                case GizmoType.WireSphere:
                    Gizmos.DrawWireSphere(center, size*0.5f);
                    break;
            }
        }
    }
}
