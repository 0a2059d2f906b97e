/*
 * Places configured models relative to a reference object. The reference object's position is
 * converted from screen to world space with this object's camera, once at Start.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 基準位置となるスクリーンオブジェクトを使ってモデルの表示位置を決める
/// </summary>
public class ModelPosAligner : MonoBehaviour
{
    [System.Serializable]
    struct PosAligner
    {
        [SerializeField] Transform modelTransform;
        public Transform ModelTransform { get { return modelTransform; } }

        [SerializeField] SkinnedMeshRenderer skinMesh;
        public SkinnedMeshRenderer SkinMesh { get { return skinMesh; } }

        [SerializeField] float xOffset;
        public float XOffset { get { return xOffset; } }

        [SerializeField] float yOffset;
        public float YOffset { get { return yOffset; } }
    }

    [SerializeField] Transform baseObject;
    Vector3 baseObjectWorldPos;

    [SerializeField] List<PosAligner> posAligners;
    Camera cam;

    void Awake()
    {
        cam = GetComponent<Camera>();
    }

    void Start()
    {
        // Relies on Awake having fetched the Camera. The base position is computed only once, so
        // later moves of the base object are ignored.
        baseObjectWorldPos = (cam.ScreenToWorldPoint(baseObject.position));
    }

    public void AlignModelPosition(Transform trans)
    {
        for (int i = 0; i < posAligners.Count; ++i)
        {
            if (trans == posAligners[i].ModelTransform)
            {
                // Subtracting the mesh bounds center shifts the model so its mesh center lands at
                // the base point. The offsets are added on top, and z is fixed at 10.
                Vector3 pos = baseObjectWorldPos;
                if (posAligners[i].SkinMesh != null)
                {
                    var center = posAligners[i].SkinMesh.sharedMesh.bounds.center;
                    pos -= center;
                }
                posAligners[i].ModelTransform.position =
                    new Vector3(pos.x + posAligners[i].XOffset, pos.y + posAligners[i].YOffset, 10);
                break;
            }
        }
    }
}
