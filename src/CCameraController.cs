/*
 * Drives a Unity camera from modes registered under int ids, of which at most one is current;
 * NameToId turns names into ids with Animator.StringToHash. Each LateUpdate the current mode
 * updates its own transform, the controller copies it, runs the copy through active modifiers in
 * ascending Priority unless the mode disables them, adds a rotation offset in the ManualAim mode
 * when the player's weapon type is SniperRifle, and writes the result to the camera. Awake creates
 * the collections, so modes and modifiers can only be added after it runs. Modes are initialized
 * when added and terminated when removed, getting OnBecomeInActive(null) first if current.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Camera))]
public class CCameraController : CMonoBehaviour {
    private Camera m_Camera;
    private CCameraTransform m_CameraTransform;
    private Dictionary<int, ACameraMode> m_CameraModes;
    private List<ACameraModifier> m_ModifierList;

    private ACameraMode m_CurrentCameraMode;

    #region SNI
    /// <summary>
    /// HasResetLookAtLocation and ResetLookAtLocation are read by ACameraMode.GetResetYaw to aim a
    /// reset toward this point.
    /// </summary>
    public bool HasResetLookAtLocation;


    /// <summary>
    /// sni_x and sni_y are the current offset angles in degrees, applied as Euler x and y in
    /// LateUpdate; sni2_next_x and sni2_next_y are the target they drift toward when sni is 2.
    /// </summary>
    public float sni_x;
    public float sni_y;

    public float sni2_next_x;
    public float sni2_next_y;



    public Vector3 ResetLookAtLocation = CVectorExtension.InvalidVector3;

    /// <summary>
    /// Selects the offset pattern: 1 for the wave, 2 for random drift; any other value freezes
    /// sni_x and sni_y, yet they are still applied.
    /// </summary>
    public int sni = 2;

    /// <summary>
    /// Mode 1 settings: radius amplitude in degrees, radius frequency and rotation frequency in
    /// radians per second of Time.time.
    /// </summary>
    public float sni1_r_max = 0.4f;
    public float sni1_r_f = 2f;
    public float sni1_c_f = 0.5f; // both sine wave

    /// <summary>
    /// Compared against a squared distance, so 0.2 means within about 0.45 degrees of the target.
    /// </summary>
    public float sni2_threshold = 0.2f;
    public float sni2_limit = 0.5f;

    /// <summary>
    /// A per-frame Lerp fraction, so the drift speed depends on frame rate.
    /// </summary>
    public float sni2_follow_ratio = 0.01f;


    #endregion

    public int CurrentCameraModeId
    {
        get
        {
            // Returns 0 with no current mode; AddCameraMode rejects id 0, so no registered mode
            // can be confused with this.
            if (m_CurrentCameraMode != null)
            {
                return m_CurrentCameraMode.CameraModeId;
            }

            return 0;
        }
    }

    public ACameraMode currentCameraMode {
        get {
            return m_CurrentCameraMode;
        }
    }

    public Camera CameraRef
    {
        get { return m_Camera; }
    }

    public CCameraTransform CameraTransform
    {
        get { return m_CameraTransform; }
    }


    public static int NameToId(string i_Name)
    {
        return Animator.StringToHash(i_Name);
    }

    //////////////////////////////////////////////////////////////////////////

    public bool AddCameraMode(int i_CameraModeId, ACameraMode i_Mode, ACameraMode.IInitParams i_Params = null)
    {
        // A duplicate id is refused without replacing the stored mode; InitCameraMode runs only
        // for modes that will actually be stored.
        if (i_CameraModeId == 0 || i_Mode == null)
            return false;

        ACameraMode found = null;
        if (m_CameraModes.TryGetValue(i_CameraModeId, out found))
            return false;

        i_Mode.InitCameraMode(i_CameraModeId, m_Camera, i_Params);
        m_CameraModes.Add(i_CameraModeId, i_Mode);
        return true;
    }

    /// <summary>
    /// The same instance may be stored under several ids, so every matching key is removed and the
    /// count returned. Keys are gathered first because removing from a dictionary while enumerating
    /// it throws.
    /// </summary>
    public int RemoveCameraMode(ACameraMode i_Mode)
    {
        List<int> removeTarget = new List<int>();
        foreach( KeyValuePair<int, ACameraMode> pair in m_CameraModes)
        {
            if( pair.Value == i_Mode )
            {
                if (m_CurrentCameraMode == pair.Value)
                {
                    m_CurrentCameraMode.OnBecomeInActive(null);
                    m_CurrentCameraMode = null;
                }

                pair.Value.TermCameraMode();
                removeTarget.Add(pair.Key);
            }
        }
        foreach( int removeId in removeTarget)
        {
            m_CameraModes.Remove(removeId);
        }
        
        return removeTarget.Count;
    }

    /// <summary>
    /// Returns false when the id is unknown, after doing nothing else.
    /// </summary>
    public bool RemoveCameraMode(int i_CameraModeId)
    {
        ACameraMode cameraMode = GetCameraMode(i_CameraModeId);
        if (cameraMode != null)
        {
            if (m_CurrentCameraMode == cameraMode)
            {
                m_CurrentCameraMode.OnBecomeInActive(null);
                m_CurrentCameraMode = null;
            }

            cameraMode.TermCameraMode();
        }

        return m_CameraModes.Remove(i_CameraModeId);
    }

    public ACameraMode GetCameraMode(int i_CameraModeId)
    {
        ACameraMode found = null;
        if (m_CameraModes.TryGetValue(i_CameraModeId, out found))
        {
            return found;
        }

        return null;
    }

    /// <summary>
    /// Returns false for an unknown id, or for the current mode unless forced. A forced change
    /// re-runs OnBecomeInActive and OnBecomeActive on the same mode, passing it as its own
    /// neighbour. The old mode is deactivated before the field changes.
    /// </summary>
    public bool ChangeCameraMode(int i_NewCameraModeId, ACameraMode.IActivateParams i_Params = null, bool i_bForceChange = false)
    {
        ACameraMode newMode = GetCameraMode(i_NewCameraModeId);
        if (newMode == null)
            return false;

        if (!i_bForceChange)
        {
            if (newMode == m_CurrentCameraMode)
                return false;
        }

        ACameraMode prevMode = m_CurrentCameraMode;
        if (prevMode != null )
            prevMode.OnBecomeInActive(newMode);

        m_CurrentCameraMode = newMode;
        newMode.OnBecomeActive(prevMode, i_Params );
        return true;
    }

    /// <summary>
    /// Inserts before the first entry with a strictly greater priority, so equal priorities keep
    /// insertion order. Example: priorities [0, 5, 5, 9] and a new 5 go to index 3, after both 5s.
    /// </summary>
    public void AddModifier(ACameraModifier i_Modifier, int i_Priority)
    {
        if (i_Modifier == null)
            return;
        i_Modifier.Priority = i_Priority;
        for (int i = 0; i < m_ModifierList.Count; ++i )
        {
            if( i_Priority < m_ModifierList[i].Priority)
            {
                m_ModifierList.Insert(i, i_Modifier);
                return;
            }
        }
        m_ModifierList.Add(i_Modifier);
    }

    /// <summary>
    /// Appends after everything with the last entry's priority plus one, or 0 when empty. Example:
    /// last priority 9 gives 10.
    /// </summary>
    public void AddModifier(ACameraModifier i_Modifier)
    {
        if (i_Modifier == null)
            return;
        int count = m_ModifierList.Count;
        int priority = 0;
        if (0 < count)
        {
            priority = m_ModifierList[count - 1].Priority + 1;
        }
        this.AddModifier(i_Modifier, priority);
    }

    public void RemoveModifier(ACameraModifier i_Modifier)
    {
        m_ModifierList.Remove(i_Modifier);
    }

    public void RemoveAllModifier()
    {
        m_ModifierList.Clear();
    }

    //////////////////////////////////////////////////////////////////////////

    protected override void Awake()
    {
        m_Camera = GetComponent<Camera>();
        m_CameraTransform = new CCameraTransform();
        m_CameraModes = new Dictionary<int, ACameraMode>();
        m_ModifierList = new List<ACameraModifier>();

        m_CurrentCameraMode = null;

    }

    protected virtual void Start() { 
        

    }

    protected virtual void LateUpdate() {
        if (m_CurrentCameraMode == null)
            return;

        m_CurrentCameraMode.LateUpdate();
        // Modifiers edit only this copy, so their effects never feed back into the mode's
        // transform on the next frame.
        m_CameraTransform.CopyFrom(m_CurrentCameraMode.CameraTransform);

        if (m_CurrentCameraMode.IsDisableModifier == false)
        {
            foreach (ACameraModifier mod in m_ModifierList)
            {
                if (mod.IsActive)
                {
                    mod.OnModifyCameraTransform(m_CameraTransform);
                }
            }
        }

        // The name is hashed again on every frame to compare with the current id.
        if (CurrentCameraModeId == CCameraController.NameToId("ManualAim") )
        {
            if (CPlayerController.instance != null &&
                CPlayerController.instance.PlayerPawn != null &&
                CPlayerController.instance.PlayerPawn.CurrentWeapon.WeaponDef.WeaponType == EWeaponType.SniperRifle
                )
            {
                if (sni == 1)
                {
                    // r swings between -sni1_r_max and +sni1_r_max while the point turns, so with
                    // defaults the offset stays within 0.4 degrees of center.
                    float r = Mathf.Cos(Time.time * sni1_r_f) * sni1_r_max;

                    sni_x = r * Mathf.Cos(Time.time * sni1_c_f);
                    sni_y = r * Mathf.Sin(Time.time * sni1_c_f);
                }
                else if (sni == 2)
                {
                    // All four values start at 0, so the first frame counts as near and picks a
                    // random target within ±sni2_limit on each axis; a new one is picked each time
                    // the offset gets close.
                    bool near = (sni_x - sni2_next_x) * (sni_x - sni2_next_x) + (sni_y - sni2_next_y) * (sni_y - sni2_next_y) < sni2_threshold;
                    if (near)
                    {
                        sni2_next_x = Random.Range(-sni2_limit, sni2_limit);
                        sni2_next_y = Random.Range(-sni2_limit, sni2_limit);
                    }
                    
                    // Moves 1% of the remaining gap per frame at the default ratio.
                    sni_x = Mathf.Lerp(sni_x, sni2_next_x, sni2_follow_ratio);
                    sni_y = Mathf.Lerp(sni_y, sni2_next_y, sni2_follow_ratio);
                }

                // Multiplying on the right applies the offset in the camera's local axes, after
                // the modifiers.
                m_CameraTransform.Rotation *= Quaternion.Euler(sni_x, sni_y, 0);

            }
        }
        // Runs whether or not modifiers or the offset ran, so the camera always ends with the
        // final transform.
        m_CameraTransform.ApplyTo(m_Camera);
    }
}
