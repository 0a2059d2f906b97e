/*
 * Simulates one swinging bone. Awake stores the rest rotation and finds the YureManager on this
 * object or an ancestor; Start derives the rest axis and length from the child transform, which
 * must be set. The manager then calls UpdateSpring once per frame. Each update advances the child
 * tip by Verlet integration (stiffness toward the rest axis, drag against the last step, a
 * constant force), keeps it at rest length, pushes it out of the manager's sphere colliders, and
 * turns the bone so its axis points at the tip.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Yuremono
{
    public class YureBone : MonoBehaviour
    {
        [Tooltip("次のボーン")]
        public Transform child;

        [Tooltip("衝突判定用の半径")]
        public float radius = 0.05f;

        [Tooltip("ボーンが元の方向に伸びようとする力")]
        public float stiffnessForce = 0.05f;

        [Tooltip("揺れの減衰力")]
        public float dragForce = 0.1f;

        [Tooltip("常にボーンに掛かる力（重力など）")]
        public Vector3 springForce = new Vector3(0.0f, -0.0001f, 0.0f);

        // 子ボーンの座標からボーンの軸ローカル座標を決める
        private Vector3 boneAxis;

        // ボーンの長さ
        private float springLength;

        // 初期ローカル回転
        private Quaternion localRotation;

        // 現在のボーンの先端座標
        private Vector3 currTipPos;

        // 前回のボーンの先端座標
        private Vector3 prevTipPos;

        /// <summary>
        /// Found once in Awake; it stays null, with an error logged, when no ancestor has a
        /// YureManager.
        /// </summary>
        private YureManager manager;

        void Awake()
        {
            localRotation = this.transform.localRotation;

            // 親をたどってYureManagerを探す
            Transform nowTransform = this.transform;
            // Climbs from this transform toward the root and stops at the first YureManager.
            while (true)
            {
                YureManager mgr = nowTransform.GetComponent<YureManager>();
                if (mgr == null)
                {
                    nowTransform = nowTransform.parent;
                    if (nowTransform == null)
                    {
                        Debug.LogError(this.gameObject.name + " : YureManagerが見つかりません。");
                        break;
                    }
                }
                else
                {
                    this.manager = mgr;
                    break;
                }
            }
        }

        void OnDrawGizmos()
        {
            // 移動後の先っぽ
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(this.currTipPos, this.radius);
        }

        // 初期化
        void Start()
        {
            // 子ボーンのローカル座標からボーン軸を算出
            boneAxis = child.transform.localPosition.normalized;

            // 親→子ボーンまでの長さを変数に記憶
            springLength = Vector3.Distance(this.transform.position, child.position);

            // （初期化）現在のボーンの先端座標初期値とする 
            currTipPos = child.position;
            // （初期化）前回のボーンの先端座標初期値とする 
            prevTipPos = child.position;
        }

        // ボーンの制御
        public void UpdateSpring()
        {
            // 前回のボーンの先端座標を退避する
            Vector3 v3WkPrevTipPos = prevTipPos;

            // 現在のボーンの先端座標をprevTipPosへ代入する
            prevTipPos = currTipPos;

            // 前回からの先端の移動量
            float sqrDeltaLength = (v3WkPrevTipPos - prevTipPos).sqrMagnitude;
            // 移動量が大きすぎる場合は制御を終了する
            if (sqrDeltaLength >= 0.01f)
            {
                // A tip that moved 0.1 units or more (0.01 squared) over the last step skips this
                // frame. prevTipPos already equals currTipPos here, so the next call sees zero
                // movement, runs normally and starts the tip from rest.
                return;
            }

            // ゲームオブジェクトのローカル初期回転を代入
            this.transform.localRotation = this.localRotation;

            // Note! やってる事は物凄く単純
            // - ボーンが strength の力で boneAxis 方向に戻ろうとする＋物理的に掛かる力が掛かるかんじ
            // - それにたいして drag で減衰する
            // - しかし drag * delta で渡されてくる値は前回の位置との差分

            // ボーン軸方向に戻ろうとする力
            Vector3 v3Force = this.transform.rotation * boneAxis * this.stiffnessForce;
            // 前回の位置との差分に減衰力を掛けて加える
            v3Force += (v3WkPrevTipPos - this.currTipPos) * this.dragForce;
            // ボーンに掛かる力（重力など）を加える
            v3Force += this.springForce;

            // Verlet積分で次の先端座標を求める
            currTipPos = (2 * currTipPos) + v3Force - v3WkPrevTipPos;

            // 子ボーンの位置をボーンの長さに依存して再調整する
            ResizeBone();

            // 当たり判定毎に処理
            List<YureCollider> colliders = manager.GetColliders();
            // The collider list is read from the manager on each update.
            for (int i = 0; i < colliders.Count; ++i)
            {
                // ２点間の距離
                float dist = Vector3.Distance(currTipPos, colliders[i].transform.position);
                // Contact is tested sphere against sphere, using the tip radius plus the collider
                // radius.
                float cr = (radius + colliders[i].radius);
                if (dist <= cr)
                {
                    // 押し出す方向へ
                    Vector3 normal = (currTipPos - colliders[i].transform.position);
                    // The offset is not normalized, so the push grows with distance from the
                    // centre. Example: with a combined radius of 0.5 and a distance of 0.25, the
                    // factor is 0.5 and the tip moves out to 0.375; ResizeBone then restores bone
                    // length. At distance zero the offset is zero and nothing moves.
                    currTipPos += normal * (1.0f - (dist / cr));
                    // 調整する
                    ResizeBone();
                }
            }  // for


            // A disabled bone still simulates its tip and has its local rotation reset above, but
            // skips the final rotation toward the tip.
            if (this.enabled == false)
            {
                return;
            }

            // 初期姿勢のボーン軸をワールド方向に変換
            Vector3 dirFrom = this.transform.TransformDirection(boneAxis);
            // ボーン軸から現在の先端方向への回転
            Quaternion from2to = Quaternion.FromToRotation(dirFrom, currTipPos - this.transform.position);
            // 回転を適用する
            this.transform.rotation = from2to * this.transform.rotation;
        }

        // ボーンの長さを補正する
        private void ResizeBone()
        {
            // ボーンの根元から先端へのベクトル
            var vec = currTipPos - transform.position;
            // ボーンの長さに合わせて先端座標を補正する
            currTipPos = vec * (springLength / vec.magnitude) + transform.position;
        }
    }
}
