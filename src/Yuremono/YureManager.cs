/*
 * Collects, once in Awake, every YureBone and YureCollider on this object and all its descendants,
 * depth first with parents before children. In LateUpdate it steps each bone in that order, after
 * animation has posed the frame. Components added later are not registered. GetColliders returns
 * the internal list itself, not a copy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Yuremono
{
    public class YureManager : MonoBehaviour
    {
        // 管理下のボーン
        private List<YureBone> springBones = new List<YureBone>();

        // 管理下のコライダー
        private List<YureCollider> colliders = new List<YureCollider>();

        public List<YureCollider> GetColliders()
        {
            return colliders;
        }

        void Awake()
        {
            SettingSpringSub(this.gameObject.transform);
        }

        // 全ボーンの制御
        void LateUpdate()
        {
            for (int i = 0; i < springBones.Count; ++i)
            {
                springBones[i].UpdateSpring();
            }
        }

        // 子階層のボーンとコライダーを再帰的に登録する
        private void SettingSpringSub(Transform trm)
        {
            YureBone[] bones = trm.GetComponents<YureBone>();
            for (int i = 0; i < bones.Length; ++i)
            {
                springBones.Add(bones[i]);
            }

            YureCollider[] cols = trm.GetComponents<YureCollider>();
            for (int i = 0; i < cols.Length; ++i)
            {
                colliders.Add(cols[i]);
            }

            for (int i = 0; i < trm.childCount; ++i)
            {
                SettingSpringSub(trm.GetChild(i));
            }
        }
    }
}
