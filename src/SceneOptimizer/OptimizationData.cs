/*
 * Scene component whose Awake destroys each listed hidden mesh renderer together with its
 * MeshFilter, then destroys its own GameObject. DeleteHiddenMeshes skips null entries and
 * afterwards replaces the list with an empty array, so a second call finds nothing to remove.
 */
using UnityEngine;

namespace SceneOptimizer
{

    ///<summary>
    /// 맵 씬에 오브젝트로 붙어서 최적화 데이터 설정
    ///</summary>
    public class OptimizationData : MonoBehaviour
    {

        static OptimizationData s_Instance;
        // Hidden MeshRenderers
        [SerializeField]
        MeshRenderer[] m_HiddenMeshes = new MeshRenderer[0];
        /// 합쳐진 메시
        [SerializeField]
        GameObject[] m_CombinedMeshes = new GameObject[0];

        #region Progress

        System.Collections.IEnumerator m_OptimizingScene;
        float m_Progress;
        string m_ProgressInfo = string.Empty;

        #endregion

        void Awake()
        {
            DeleteHiddenMeshes();
            // Destroy takes effect after the current frame, while the meshes above go at once
            // through DestroyImmediate.
            Destroy(gameObject);
        }

        public void DeleteHiddenMeshes()
        {
            for (int i = 0; i < m_HiddenMeshes.Length; i++)
            {
                MeshRenderer hiddenMesh = m_HiddenMeshes[i];
                if (hiddenMesh == null)
                    continue;

                // The filter is removed before its renderer so both leave the object in the same
                // call.
                MeshFilter hiddenFilter = hiddenMesh.GetComponent<MeshFilter>();
                if (hiddenFilter != null)
                    DestroyImmediate(hiddenFilter);
                DestroyImmediate(hiddenMesh);
            }
            m_HiddenMeshes = new MeshRenderer[0];
        }
    }
}
