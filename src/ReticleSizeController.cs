/*
 * Spreads the reticle pieces outward in proportion to a blur value, after
 * GameDef.PixelToTargetUnit scales that value.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReticleSizeController : MonoBehaviour {

    [System.Serializable]
    private class ReticleNode {
        public RectTransform Node;
        public Vector2 expandDirection;

        public void Expand(float reticleBlur) {
            // Each piece sits at half the scaled blur along its direction; e.g. direction (0,1)
            // with blur 20 gives (0,10), so opposite pieces end up the full blur apart.
            Vector2 normalizedPosition = expandDirection * reticleBlur;
            Vector2 newPosition = normalizedPosition * 0.5f;
            Node.localPosition = newPosition;
        }
    }

    [SerializeField]
    private List<ReticleNode> reticleNodeList = new List<ReticleNode>();

    public void UpdateReticleSize(float reticleBlur) {
        for (int i = 0; i < reticleNodeList.Count; i++) {
            reticleNodeList[i].Expand(reticleBlur * GameDef.PixelToTargetUnit);
        }
    }
}
