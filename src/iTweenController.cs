/*
 * Builds an iTween argument table from inspector fields and starts one tween on a target, either
 * at Start or when Restart is called. Setup turns each enabled flag into an iTween key. It then
 * picks the tween function by indexing a delegate array with the chosen method. For ValueTo,
 * per-frame values are routed back to ValueToUpdate on this object, which sets an Image fill
 * amount.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTweenController : MonoBehaviour
{
    public enum iTweenMethod
    {
        MoveTo = 0,
        MoveFrom,
        ScaleTo,
        ScaleFrom,
        ColorTo,
        ColorFrom,
        RotateAdd,
        ValueTo,
    }

    public iTweenMethod m_iTweenMethod = iTweenMethod.MoveFrom;
    public GameObject m_Target;
    public bool m_isLocal = true;
    public bool m_isX;
    public float m_x;
    public bool m_isY;
    public float m_y;
    public bool m_isZ;
    public float m_z;
    public bool m_isValueFrom;
    public float m_valueFrom;
    public bool m_isValueTo;
    public float m_valueTo;
    public Vector3[] m_Paths;
    public bool m_isColor;
    public Color m_Color = Color.white;
    public float m_Delay;
    public bool m_isTime = true;
    public float m_Time = 1;
    public float m_Speed;
    public iTween.LoopType m_LoopType;
    public iTween.EaseType m_EaseType = iTween.EaseType.linear;
    public bool m_isOnAwake = true;

    delegate void iTweedDelegate(GameObject g, Hashtable h);
    /// <summary>
    /// The order here must match the enum's values, because Setup indexes this array by casting the
    /// method to int; ValueTo (7) selects iTween.ValueTo.
    /// </summary>
    iTweedDelegate[] iTweenActions = new iTweedDelegate[] { iTween.MoveTo, iTween.MoveFrom, iTween.ScaleTo, iTween.ScaleFrom
        , iTween.ColorTo, iTween.ColorFrom, iTween.RotateAdd, iTween.ValueTo };

    // Use this for initialization
    void Start()
    {
        Setup();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// iTween calls this on every update of a ValueTo tween, so this object needs an Image
    /// component.
    /// </summary>
    public void ValueToUpdate(float value)
    {
        Image image = gameObject.GetComponent<Image>();
        image.fillAmount = value;
    }

    public void Restart()
    {
        Setup();
    }
    void Setup()
    {
        Hashtable hash = new Hashtable();
        if (m_isLocal)
            hash.Add("islocal", true);

        // A non-empty path takes the place of the separate x, y and z values.
        if (m_Paths != null && m_Paths.Length > 0)
        {
            hash.Add("path", m_Paths);
        }
        else
        {
            if (m_isX)
                hash.Add("x", m_x);
            if (m_isY)
                hash.Add("y", m_y);
            if (m_isZ)
                hash.Add("z", m_z);
        }

        if (m_isValueFrom)
            hash.Add("from", m_valueFrom);

        if (m_isValueTo)
            hash.Add("to", m_valueTo);

        if (m_isColor)
            hash.Add("color", m_Color);

        if (m_Delay != 0f)
            hash.Add("delay", m_Delay);

        // Only one of time or speed is sent, chosen by m_isTime.
        if (m_isTime)
            hash.Add("time", m_Time);
        else
            hash.Add("speed", m_Speed);

        hash.Add("looptype", m_LoopType);
        hash.Add("easetype", m_EaseType);

        GameObject target = (m_Target == null) ? gameObject : m_Target;

        if (m_iTweenMethod == iTweenMethod.ValueTo)
        {
            hash.Add("onupdate", "ValueToUpdate");
            // Callbacks go to this object even when m_Target points to another one.
            hash.Add("onupdatetarget", gameObject);
        }
        
        iTween.Init(target);
        iTweenActions[(int)m_iTweenMethod](target, hash);
        // With m_isOnAwake off, tweens on the target are paused right after they are created.
        if (!m_isOnAwake)
            iTween.Pause(target);
    }
}
