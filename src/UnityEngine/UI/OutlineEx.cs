/*
 * Draws an outline by copying a UI Graphic's mesh effectDensity times. Each copy is shifted to a
 * point on a circle of radius effectDistance, moved by a fixed offset and recolored to
 * effectColor. Each pass turns the current original vertices into an outline copy in place and
 * appends an untouched copy of them. As a result the original geometry ends up last in the stream
 * and is drawn over every outline copy. The property setters mark the graphic's vertices dirty so
 * the mesh is rebuilt.
 */
namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Effects/OutlineEx")] // メニュー

	public class OutlineEx : BaseMeshEffect
    {
        [SerializeField]
        private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        [SerializeField]
        private float m_EffectDistance = 1f;

        [SerializeField]
        private Vector2 offset = Vector2.zero;

        [SerializeField]
        private int m_EffectDensity = 4;	// 密度

        [SerializeField]
        private bool m_UseGraphicAlpha = true;

        protected OutlineEx()
        { }

        // エフェクトのカラー
        public Color effectColor
        {
            get { return m_EffectColor; }
            set
            {
                m_EffectColor = value;
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        // 色の延長線距離
        public float effectDistance
        {
            get { return m_EffectDistance; }
            set
            {
                // Values below 1 are raised to 1, and an unchanged value returns without dirtying
                // the mesh.
                if (value < 1f) value = 1f;
                if (m_EffectDistance == value)
                    return;
                m_EffectDistance = value;

                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        // 密度
        public int effectDensity
        {
            get { return m_EffectDensity; }
            set
            {
                // 1より小さいと設定できない
                if (value < 1) value = 1;
                // 同一値の場合も設定しない
                if (m_EffectDensity == value)
                    return;

                m_EffectDensity = value;

                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        /// <summary>
        /// UI影
        /// </summary>
        public bool useGraphicAlpha
        {
            get { return m_UseGraphicAlpha; }
            set
            {
                m_UseGraphicAlpha = value;
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        /// <summary>
        /// 影処理
        /// </summary>
        /// <param name="verts">複製元の元の座標</param>
        /// <param name="color">色</param>
        /// <param name="start">0</param>
        /// <param name="end">エフェクト複製結果の終了値</param>
        protected void ApplyShadow(System.Collections.Generic.List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            UIVertex vt;

            // Reserves room for the end minus start vertices appended below, so the list grows at
            // most once per call.
            var neededCpacity = verts.Count + end - start;
            if (verts.Capacity < neededCpacity)	// 必要性があれば拡張する
                verts.Capacity = neededCpacity;
            for (int i = start; i < end; ++i)
            {
                // 元のテキストの情報を get
                vt = verts[i];

                // 元のテキストの情報を list に追加
                verts.Add(vt);

                // 座標と色を更新
                Vector3 v = vt.position;
                v.x += x;
                v.y += y;
                vt.position = v + (Vector3)offset;
                var newColor = color;
                if (m_UseGraphicAlpha)
                    newColor.a = (byte)((newColor.a * verts[i].color.a) / 255);
                vt.color = newColor;
                // The slot at i now holds the shifted copy, while the untouched vertex sits at the
                // tail and becomes the source for the next pass.
                verts[i] = vt;
            }
        }

        // UI Mesh の座標と色を更新したい場合は IMeshModifier.ModifyMesh(Mesh) を override する
        public override void ModifyMesh(VertexHelper vHelper)
        {
            if (!IsActive())
                return;

            var verts = new System.Collections.Generic.List<UIVertex>();
            vHelper.GetUIVertexStream(verts);

            // 元のテキストを start と end でくぎる。
            var start = 0;									// 元のテキストの始点
            var end = verts.Count;	// 元のテキストの終点 ※上とあわせて元のテキスト分を取得

            // 密度の値だけ実行する (数値の値 x 3回, 下の処理を実行する)
            for (int i = 0; i < effectDensity; i++)
            {
                // With density 4 and distance 1, the passes land near (0,1), (1,0), (0,-1) and
                // (-1,0) before the offset is added.
                var x = Mathf.Sin((2f * Mathf.PI) * i / effectDensity) * effectDistance;	// sin()をぐりぐり回す
                var y = Mathf.Cos((2f * Mathf.PI) * i / effectDensity) * effectDistance;	// cos()をぐりぐり回す

                ApplyShadow(verts, effectColor, start, verts.Count, x, y);	// 影をつける (見た目には元のテキストしか視認出来ない)

                // After k passes over an N-vertex mesh, the list holds (k+1) times N vertices,
                // with the originals in the last N slots.
                start = end;
                end = verts.Count;	// ApplyShadow で影をつける前に Count を1回取得する, for から抜けて modifymesh と別 mesh で呼ばれるたびに start にて上書き
            }
            vHelper.Clear();
            vHelper.AddUIVertexTriangleStream(verts);
        }
    }
} // namespace UnityEngine.UI
