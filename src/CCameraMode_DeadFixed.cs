/// <summary>
/// 死亡時視点:カメラ固定.
/// </summary>
public class CCameraMode_DeadFixed : ACameraMode {
    /// <summary>
    /// 有効化時に渡されるパラメータ.
    /// </summary>
    public class CActivateParams : ACameraMode.IActivateParams {
        public int firstIndex;
        public float fov;
    }

    //! カメラ状態.
    class CameraPointData {
        public string name;
        public UnityEngine.Vector3 position;
        public UnityEngine.Quaternion rotation;
        public CameraPointData() {
            position = UnityEngine.Vector3.zero;
            rotation = UnityEngine.Quaternion.identity;
        }
        public CameraPointData( string i_Name, UnityEngine.Vector3 i_Position, UnityEngine.Quaternion i_Rotation ) {
            name = i_Name;
            position = i_Position;
            rotation = i_Rotation;
        }
    }

    //! カメラ.
    static readonly CameraPointData[] s_aCameraDefs = new CameraPointData[] {
        new CameraPointData(
            "カメラ１",
            new UnityEngine.Vector3( 15.0f, 13.5f, -60.0f ),
            new UnityEngine.Quaternion( -0.2668873f, 0.3279353f, -0.0971389f, -0.900996f )
        ),
        new CameraPointData(
            "カメラ２",
            new UnityEngine.Vector3( 14.4f, 12.6f, -27.5f ),
            new UnityEngine.Quaternion( -0.2961983f, 0.4698461f, -0.1710101f, -0.8137977f )
        ),
        new CameraPointData(
            "カメラ３",
            new UnityEngine.Vector3( 16.0f, 17.0f, 0.0f ),
            new UnityEngine.Quaternion( -0.2876064f, 0.645974f, -0.2876062f, -0.6459743f )
        ),
        new CameraPointData(
            "カメラ４",
            new UnityEngine.Vector3( 14.4f, 12.6f, 27.5f ),
            new UnityEngine.Quaternion( -0.1710103f, 0.8137975f, -0.2961982f, -0.4698465f )
        ),
        new CameraPointData(
            "カメラ５",
            new UnityEngine.Vector3( 15.0f, 13.5f, 60.0f ),
            new UnityEngine.Quaternion( -0.09713911f, 0.9009957f, -0.2668872f, -0.3279359f )
        ),
    };

    /// <summary>
    /// カメラ用パラメータ.
    /// </summary>
    CActivateParams m_Params;

    /// <summary>
    /// 現在のカメラ index.
    /// </summary>
    int m_PointIndex;

    //--------------------------------------------------------------------------
    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public CCameraMode_DeadFixed() {
        m_Params = new CActivateParams();
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// 有効化.
    /// </summary>
    public override void OnBecomeActive(ACameraMode i_PrevMode, ACameraMode.IActivateParams i_Params ) {
        var param = i_Params as CActivateParams;
        if( param != null ) {
            // Activation starts at firstIndex. The extra + Length keeps a negative firstIndex
            // in range, since C# remainder keeps the sign of the dividend.
            m_Params.firstIndex = ( param.firstIndex % s_aCameraDefs.Length + s_aCameraDefs.Length ) % s_aCameraDefs.Length;
            m_Params.fov = param.fov;
            m_PointIndex = m_Params.firstIndex;
        }

        // Runs even when i_Params is not a CActivateParams, reusing the previous fov (0 on the
        // first activation, since the constructor leaves it unset).
        SetupCamera();
    }

    /// <summary>
    /// 無効化.
    /// </summary>
    public override void OnBecomeInActive( ACameraMode i_NextMode ) {
    }

    /// <summary>
    /// 設定.
    /// </summary>
    void SetupCamera() {
        // m_PointIndex is only changed by OnBecomeActive, PointNext and PointPrev, which keep it
        // in 0..Length-1, so this index never goes out of range.
        var data = s_aCameraDefs[ m_PointIndex ];
        CameraTransform.Position = data.position;
        CameraTransform.Rotation = data.rotation;
        CameraTransform.FieldOfView = m_Params.fov;
    }

    //--------------------------------------------------------------------------
    /// <summary>
    /// 操作:次.
    /// </summary>
    public void PointNext() {
        // Wraps forward: with 5 points, index 4 becomes 0.
        m_PointIndex = ( m_PointIndex + 1 ) % s_aCameraDefs.Length;
        SetupCamera();
    }

    /// <summary>
    /// 操作:前.
    /// </summary>
    public void PointPrev() {
        // Wraps backward without %, because in C# (-1) % 5 is -1, not 4.
        m_PointIndex = ( m_PointIndex != 0 )
                     ? ( m_PointIndex - 1 )
                     : ( s_aCameraDefs.Length - 1 );
        SetupCamera();
    }

    public int GetCurrentIndex() { return m_PointIndex; }
    public int GetPointNum() { return s_aCameraDefs.Length; }

    public string GetCurrentName() {
        // Same lookup as SetupCamera; the name is only for display.
        var data = s_aCameraDefs[ m_PointIndex ];
        return data.name;
    }
}
