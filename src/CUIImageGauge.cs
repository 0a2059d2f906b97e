/*
 * Drives a filled-image gauge. Callers pass a current and a maximum value, and the component turns
 * them into a 0..1 rate. It writes that rate to the fill amount of one of two Image layers, slides
 * an optional tip marker across the gauge width, and can format a label. Start must run first,
 * because it forces both images to Filled and records the tip's start x and the width that every
 * later tip placement adds to. The nowRate field is read by Update, which hides the effect
 * animator while the rate is zero and fires its "over" trigger as playback nears the rate, and by
 * GetNowRate.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// CUIImageGauge
/// </summary>
public class CUIImageGauge : MonoBehaviour {
	//ゲージ本体
	[SerializeField] 
	private Image m_NowGauge;

	//ゲージ上部
	[SerializeField]
	private Image m_BeforeGauge;

	//パーセント文字
	[SerializeField] 
	private Text m_ValueText;

	/// <summary>
	/// Optional effect animator; Update shows its object only while nowRate is above zero.
	/// </summary>
	[SerializeField]
	private Animator animator;

	//───────────────────────────────────────

	//ゲージの先端
	[SerializeField] 
	private GameObject m_GaugeTop;

	//現在の座標
	private float m_GaugeTopTargetPositionMax;

	/// <summary>
	/// Gauge x recorded in Start. The tip x is this value plus width × rate, e.g. start -100, width
	/// 200 and rate 0.25 give -50.
	/// </summary>
	private float m_GaugeTopStartPosition;

	//───────────────────────────────────────

	//今のゲージのレート
	private float nowRate = 0;

	//今のゲージのレート
	private float nowRate2 = 0;

	/// <summary>
	/// Threshold entry: SetValue uses the sprite of the last entry in list order whose rate is at
	/// or below the current rate, so with ascending entries the highest reached threshold wins.
	/// </summary>
	[System.Serializable]
	public class ColorSpriteSet
	{
		public float rate;
		public Sprite imageSprite;
	}

	[SerializeField]
	private List< ColorSpriteSet > spriteSet;

	//───────────────────────────────────────

	//───────────────────────────────────────
	// Use this for initialization
	//───────────────────────────────────────
	void Start () {
		//FillAmountを使うのでFilledに変更しとく
		if( m_NowGauge != null && m_NowGauge.type != Image.Type.Filled ) {
			// Fill amount only changes what is drawn when the image type is Filled.
			m_NowGauge.type = Image.Type.Filled;
		}

		if( m_BeforeGauge != null && m_BeforeGauge.type != Image.Type.Filled ) {
			m_BeforeGauge.type = Image.Type.Filled;
		}

		if( m_GaugeTop != null ) {
			// Aligns the tip's x and z with the gauge and keeps the tip's own y, so rate 0 puts it
			// at the gauge's start.
			m_GaugeTop.transform.localPosition = new Vector3( m_NowGauge.transform.localPosition.x , m_GaugeTop.transform.localPosition.y , m_NowGauge.transform.localPosition.z );
			// sizeDelta.x is the rendered width only when the anchors don't stretch horizontally.
			m_GaugeTopTargetPositionMax = m_NowGauge.rectTransform.sizeDelta.x;
			m_GaugeTopStartPosition = m_NowGauge.transform.localPosition.x;
		}
	}

	void Update()
	{
		if( animator != null )
		{
			animator.gameObject.SetActive( nowRate > 0 );
			var animInfo = animator.GetCurrentAnimatorStateInfo(0);
			// normalizedTime counts plays of the state, so the trigger fires once progress passes
			// the rate minus 0.1; for example, at rate 0.6 it fires after half the clip.
			if( animInfo.normalizedTime > nowRate - 0.1f && animInfo.IsName("anm_UpGrade_GaugeFX") )
			{
				animator.SetTrigger("over");
			}
		}
	}

	/// <summary>
	/// 数値設定
	/// </summary>
	public void SetValue( float now , float max , bool isPersentText = true , float before = -1 , bool i_bOver = false , float i_fStart = 0f ) {
		// A zero max returns before anything changes, so the display keeps its last state and no
		// division by zero happens.
		if( max == 0 ) {
			return;
		}

		//Maxより大きかったらMaxを最大にする
		if( now > max && !i_bOver ) {
			now = max;
		}

		// Rate measured from i_fStart, e.g. now 30, max 100, start 20 gives 10/80 = 0.125. Any now
		// at or above max, including an unclamped overflow, gives 1.
		nowRate = ( now < max ) ? (now - i_fStart) / (max - i_fStart) : 1;
		// This local holds the before rate; the default before of -1 only matters when before is
		// positive.
		float nowRate2 = ( before < max ) ? (before - i_fStart) / (max - i_fStart) : 1;

		if( m_NowGauge != null ) {
			m_NowGauge.fillAmount = nowRate;

			if( m_GaugeTop != null ) {
				float x = m_GaugeTopStartPosition + m_GaugeTopTargetPositionMax * nowRate;
				m_GaugeTop.transform.localPosition = new Vector3( x , m_GaugeTop.transform.localPosition.y , m_GaugeTop.transform.localPosition.z );
			}
		}

		bool b_BeforeFillSet = false;
		if( m_BeforeGauge != null ) {
			// The before layer shows only when a positive before lies below now, marking the gain
			// from before to now.
			if( before > 0 && before < now ) {
				m_BeforeGauge.gameObject.SetActive( true );
				m_BeforeGauge.fillAmount = nowRate2;

				b_BeforeFillSet = true;
			}
			else {
				m_BeforeGauge.gameObject.SetActive( false );
			}
		}
		
		if( m_ValueText != null ) {
			if( !b_BeforeFillSet ) {
				if( isPersentText ) {
					// Plain concatenation prints the raw float, e.g. 0.125 becomes "12.5%".
					m_ValueText.text = (nowRate * 100) + "%";
				}
				else {
					m_ValueText.text = now.ToString( "0" ) + "/" + max.ToString( "####" );
				}
			}	
			else {
				if( isPersentText ) {
					// With before 40, now 70, max 100 and start 0, this reads like "70%(40%+30%)";
					// P0 follows the current culture.
					m_ValueText.text = ( nowRate ).ToString( "P0" ) + "(" + ( nowRate2 ).ToString( "P0" ) + "+" + ( nowRate - nowRate2 ).ToString( "P0" ) + ")";
				}
				else {
					// The same case in counts reads "70/100(+30)".
					m_ValueText.text = now.ToString( "0" ) + "/" + max.ToString( "####" ) + "(+" + ( now - before ).ToString( "####" ) + ")";
				}
			}

		}
		if( spriteSet != null && spriteSet.Count > 0 )
		{
			// No break: every matching entry overwrites the sprite, so the last match in the list
			// is kept.
			for( int i = 0 ; i < spriteSet.Count ; i ++ )
			{
				if( spriteSet[ i ].rate <= nowRate )
				{
					m_NowGauge.sprite = spriteSet[ i ].imageSprite;
				}
			}
		}
	}

	/// <summary>
	/// 数値が消費されていくときの表示
	/// </summary>
	public void CharaBaseReinforceSetValue( float now , float max , bool isPersentText = true , float before = -1 , bool i_bOver = false , float i_fStart = 0f , bool isVisible = true ) {
		if( max == 0 ) {
			return;
		}

		//Maxより大きかったらMaxを最大にする
		if( now > max && !i_bOver ) {
			now = max;
		}

		nowRate = ( now < max ) ? (now - i_fStart) / (max - i_fStart) : 1;
		// This local is not stored in the field.
		float nowRate2 = ( before < max ) ? before / max : 1;

		//レベルMAXの場合はゲージ表示非表示
		if( !isVisible ) {
			// A hidden state returns before any fill is written.
			m_BeforeGauge.gameObject.SetActive( false );
			return;
		}
		else {
			m_BeforeGauge.gameObject.SetActive( true );
		}

		if( m_BeforeGauge != null ) {
			// Writes the now rate into the before layer, not the main gauge, and leaves the tip
			// and text untouched.
			m_BeforeGauge.fillAmount = nowRate;
		}
	}

	public void CharaAddReinforceSetValue( float now , float max , bool isPersentText = true , float before = -1 , bool i_bOver = false , float i_fStart = 0f ) {
		if( max == 0 ) {
			return;
		}

		//Maxより大きかったらMaxを最大にする
		if( now > max && !i_bOver ) {
			now = max;
		}

		// Sets the field nowRate2 and the main gauge's fill, leaving nowRate and so GetNowRate
		// unchanged.
		nowRate2 = ( now < max ) ? (now - i_fStart) / (max - i_fStart) : 1;
		float nowRate1 = ( before < max ) ? before / max : 1;

		if( m_NowGauge != null ) {
			m_NowGauge.fillAmount = nowRate2;
		}
	}

	/// <summary>
	/// 数値設定
	/// テキスト表示
	/// </summary>
	public void SetValue1( float now , float max , bool isTextActive = false , string inStringOption = "") {
		if( max == 0 ) {
			return;
		}

		// Always clamps and uses no start offset, so the rate is simply now/max.
		if( now > max ) {
			now = max;
		}

		nowRate = ( now < max ) ? now / max : 1;

		if( m_NowGauge != null ) {
			m_NowGauge.fillAmount = nowRate;
			if( m_GaugeTop != null ) {
				float x = m_GaugeTopStartPosition + m_GaugeTopTargetPositionMax * nowRate;
				m_GaugeTop.transform.localPosition = new Vector3( x , m_GaugeTop.transform.localPosition.y , m_GaugeTop.transform.localPosition.z );
			}
		}

		if( m_ValueText != null ) {
			m_ValueText.gameObject.SetActive( isTextActive );
			if( isTextActive ) {
				// The caller's format decides the text, e.g. "P0" on 0.25 gives 25% in the current
				// culture.
				m_ValueText.text = nowRate.ToString(inStringOption); 
			}
		}
	}

	/// <summary>
	/// 数値設定
	/// テキスト表示
	/// </summary>
	public void SetValue2( float now , float max , bool isTextActive = false , string inStringOption = "" ) {
		if( max == 0 ) {
			return;
		}

		if( now > max ) {
			now = max;
		}

		// Stores into nowRate2, which fills the before layer and places the tip.
		nowRate2 = ( now < max ) ? now / max : 1;

		if( m_NowGauge != null ) {
			m_BeforeGauge.fillAmount = nowRate2;
			if( m_GaugeTop != null ) {
				float x = m_GaugeTopStartPosition + m_GaugeTopTargetPositionMax * nowRate2;
				m_GaugeTop.transform.localPosition = new Vector3( x , m_GaugeTop.transform.localPosition.y , m_GaugeTop.transform.localPosition.z );
			}
		}

		if( m_ValueText != null ) {
			m_ValueText.gameObject.SetActive( isTextActive );
			if( isTextActive ) {
				m_ValueText.text = nowRate2.ToString(inStringOption); 
			}
		}
	}

	/// <summary>
	/// テキストのアクティブ状態
	/// </summary>
	public void SetActiveText( bool inFlg ) {
		m_ValueText.gameObject.SetActive( inFlg );
	}

	/// <summary>
	/// ゲージアクティブ状態
	/// </summary>
	public void Gauge1SetActive( bool inFlg ) {
		m_NowGauge.gameObject.SetActive( inFlg );
	}

	/// <summary>
	/// ゲージ2アクティブ状態
	/// </summary>
	public void Gauge2SetActive( bool inFlg ) {
		m_BeforeGauge.gameObject.SetActive( inFlg );
	}

	public float GetNowRate()
	{
		// Holds the value last set by SetValue, CharaBaseReinforceSetValue or SetValue1.
		return nowRate;
	}
}
