/*
 * Draws a green gizmo sphere of radius cicleRadius at the object's position.
 */
using UnityEngine;

public class PositionMarker : MonoBehaviour
{
    [SerializeField] float cicleRadius;

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(transform.position, cicleRadius);
    }
}
