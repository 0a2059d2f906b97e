/*
 * Turns a drag that leaves this object into a left or right flick. On pointer exit it takes the
 * direction from the press point to the exit point. A direction within 30 degrees of right fires
 * the right action, one within 30 degrees of left fires the left action, and steeper drags fire
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class FlickButton : MonoBehaviour,
	IPointerExitHandler
{
    public UnityEngine.Events.UnityAction m_FlickLeftAction = null;
    public UnityEngine.Events.UnityAction m_FlickRightAction = null;
    
    void Start ()
	{
	}

	void Update ()
	{
	}

    /// ポインタが外れたときにコールされる
    public void OnPointerExit( PointerEventData eventdata )
    {
        var endPosition = eventdata.position;
        var startPosition = eventdata.pressPosition;
        // スライド方向を求める
        var direction = ( endPosition - startPosition ).normalized;
        // 右方向とのDot積を利用して、右方向のスライドを確認
        var dot = Vector2.Dot(direction, Vector2.right );
        // cos 30° is about 0.866; a drag of (100, 40) normalizes to about (0.93, 0.37), so its dot
        // is 0.93 and it counts as right.
        if ( dot > Mathf.Cos( Mathf.Deg2Rad * 30 ) )
        {
            if ( m_FlickRightAction != null ) m_FlickRightAction();
            return;
        }
        // 左方向とのDot積を利用して、左方向のスライドを確認
        dot = Vector2.Dot(direction, Vector2.left );
        if ( dot > Mathf.Cos( Mathf.Deg2Rad * 30 ) )
        {
            if ( m_FlickLeftAction != null ) m_FlickLeftAction();
            return;
        }
    }
}
