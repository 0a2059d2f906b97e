/*
 * Serializable settings holder for mesh merging, exposing a maximum triangle count per chunk that
 * defaults to 8000 and is declared with a range of 1000 to 100000.
 */
using System;
using UnityEngine;

namespace SceneOptimizer
{
    [Serializable]
    public class OptimizationTool
    {
        #region Remerging
        bool m_AtlasSceneObjects;
        const int MIN_TRIS_PER_CHUNK = 100;
        const int MAX_TRIS_PER_CHUNK = 100000;
        [Range(1000, MAX_TRIS_PER_CHUNK)]
        int m_MaxTrisPerChunk = 8000;
        public int maxTrisPerChunk
        {
            get { return m_MaxTrisPerChunk; }
        }
        #endregion
    }
}
