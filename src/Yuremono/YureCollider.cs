/*
 * Defines a sphere at this transform's position with the given radius, which YureBone pushes its
 * tips out of; the green gizmo shows it when the object is selected.
 */
using UnityEngine;

namespace Yuremono
{
    public class YureCollider : MonoBehaviour
    {

        [Tooltip("コライダーの半径")]
        public float radius = 0.5f;

        void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(transform.position, radius);
        }
    }
}
