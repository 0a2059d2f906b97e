using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 武器選択ウィンドウ.
/// </summary>
public class CUIHudWeaponSelect : MonoBehaviour
{
	/// <summary>
	/// ボタン列挙体
	/// </summary>
	/// <remarks>
	/// このウィンドウで選択肢になるボタンのリストです。
	/// </remarks>
	public enum EButton
	{
		/// <summary>
		/// 戻る
		/// </summary>
		Back = -1,
		/// <summary>
		/// 武器スロット0
		/// </summary>
		WeaponSlot0 = 0,
		/// <summary>
		/// 武器スロット1
		/// </summary>
		WeaponSlot1,
		/// <summary>
		/// 武器スロット2
		/// </summary>
		WeaponSlot2,
		/// <summary>
		/// 武器スロット3
		/// </summary>
		WeaponSlot3,
		/// <summary>
		/// 武器スロット4
		/// </summary>
		WeaponSlot4,
	}

	/// <summary>
	/// ウィンドウの状態遷移列挙体
	/// </summary>
	public enum EWindowState
	{
		/// <summary>
		/// 閉じている
		/// </summary>
		Closed = 0,
		/// <summary>
		/// 開いている途中
		/// </summary>
		Opening,
		/// <summary>
		/// 開いている
		/// </summary>
		Opened,
		/// <summary>
		/// 閉じている途中
		/// </summary>
		Closing,
	}

	#region public.

	/// <summary>
	/// 表示状態の変更
	/// </summary>
	/// <remarks>
	/// trueにすると表示状態になり、falseにすると非表示状態になります。
	/// 表示状態を変更する場合は、必ずこのメソッドを利用して下さい。
	/// </remarks>
	public bool IsVisible
	{
		get { return gameObject.activeSelf; }
		set
		{
			// Activating first means a hide that runs the close path leaves the object inactive
			// before OnClosed fires.
			gameObject.SetActive( value );

			// 隠したタイミングで、開いている状態だったら、閉じたとみなし状態を更新する。
			if( !value && (m_eWinState != EWindowState.Closed) )
			{
				// The state is set to Closed before OnClosed runs; OnClosed sets IsVisible = false
				// again when auto-visible is on, and this guard stops that from recursing.
				m_eWinState = EWindowState.Closed;
				// 開き具合もここで更新する。
				SetWindowOpenRatio( 0.0f );

				// 閉じられた。
				OnClosed();
			}
		}
	}

	/// <summary>
	/// ウィンドウの状態の取得
	/// </summary>
	/// <returns>ウィンドウの状態</returns>
	public EWindowState WindowState
	{
		get { return m_eWinState; }
	}

	/// <summary>
	/// 開き具合の取得
	/// </summary>
	/// <returns>開き具合[0.0～1.0]</returns>
	public float OpenRatio
	{
		get { return m_OpenRatio; }
	}

	/// <summary>
	/// ボタンが押された時に呼び出されるコールバックの変更
	/// </summary>
	/// <remarks>
	/// ※呼び出しタイミングは、ボタンの種類毎に異なります。
	/// </remarks>
	/// <param name="i_Callback">変更後のボタンがクリックされた時に呼び出されるコールバック</param>
	public Action<EButton> OnButtonClickCallback
	{
		// Only one callback is kept; setting a new one replaces the old, and null stops click
		// notifications.
		set { m_OnButtonClieckCallback = value; }
	}

	/// <summary>
	/// 自動でウィンドウの表示/非表示を切り替えるかどうかを取得/設定する
	/// </summary>
	/// <remarks>
	/// trueに設定すると「ウィンドウが開始したら表示/ウィンドウが終了したら非表示」し、
	/// falseに設定すると「自分でウィンドウの表示/非表示を切り替える」
	/// </remarks>
	public bool IsAutoVisibleChange
	{
		get { return m_bAutoVisibleChange; }
		set { m_bAutoVisibleChange = value; }
	}

	/// <summary>
	/// 武器スロットの取得
	/// </summary>
	/// <remarks>
	/// 子要素としてぶらさがっている 武器スロット領域 のCWeaponSlotを返却します。
	/// </remarks>
	/// <param name="i_Slot">武器スロット[0～4]</param>
	/// <returns>武器スロット</returns>
	public CWeaponSlot GetWeaponSlot( int i_Slot )
	{
		// Any slot outside 0 to 4 returns null, so SetWeapon, SetEquippable and SetEquipping
		// ignore it without error.
		switch( i_Slot )
		{
			case 0:	return m_WeaponSlot0;
			case 1:	return m_WeaponSlot1;
			case 2:	return m_WeaponSlot2;
			case 3:	return m_WeaponSlot3;
			case 4:	return m_WeaponSlot4;
		}
		return null;
	}

	#endregion // public.

	#region protected.

	/// <summary>
	/// 開き具合の変更
	/// </summary>
	/// <remarks>
	/// このメソッドを利用して開き具合を変更します。
	/// 独自に開き具合の値を設定しても、表示が伴わないので注意して下さい。
	/// </remarks>
	/// <param name="i_Ratio">設定する開き具合[0.0～1.0]</param>
	protected virtual void SetWindowOpenRatio( float i_Ratio )
	{
		// The ratio is clamped, so Update can step past 0 or 1 and still land on the end value
		// exactly.
		m_OpenRatio = Mathf.Clamp01( i_Ratio );

		if( m_FadeBg0 != null )
		{
			Color WinBgColor = m_FadeBg0Color;
			// The alpha is scaled from the colour captured in Awake, not from the current colour,
			// so repeated calls never compound. For example, base alpha 0.8 at ratio 0.5 gives
			// 0.4.
			WinBgColor.a *= m_OpenRatio;
			m_FadeBg0.color = WinBgColor;
		}
		if( m_FadeBg1 != null )
		{
			Color WinBgColor = m_FadeBg1Color;
			WinBgColor.a *= m_OpenRatio;
			m_FadeBg1.color = WinBgColor;
		}

		// 武器スロット更新
		for( int Index = 0; Index < MAX_WEAPONSLOT_COUNT; ++Index )
		{
			CWeaponSlot WeaponSlot = GetWeaponSlot(Index);
			if( WeaponSlot == null )
			{
				continue;
			}
			RectTransform WeaponSlotRT = WeaponSlot.rootRT;
			if( WeaponSlotRT == null )
			{
				continue;
			}
			// アニメーションタイミングをずらしたいので、0.1sずつディレイを開けることにする。
			float WeaponSlotDelay = 0.1f * Index;
			// Each slot starts 0.1 later and takes half of the full ratio to grow. Slot 2 starts
			// at 0.2 and is fully open at 0.7. Slot 4 reaches full height only when the ratio is
			// 0.9.
			float WeaponSlotRatio = Mathf.Clamp01( ((m_OpenRatio - WeaponSlotDelay) / 0.5f) );
			WeaponSlotRT.localScale = new Vector3( 1.0f, WeaponSlotRatio, 1.0f );
		}

		if( m_BackButton != null )
		{
			// The back button shows only when the window is fully open, so it can't be pressed
			// during the open animation.
			if( 1.0f <= m_OpenRatio )
			{
				m_BackButton.gameObject.SetActive( true );
			}
			else
			{
				m_BackButton.gameObject.SetActive( false );
			}
		}
	}

	/// <summary>
	/// 開いた時に呼び出されるメソッド
	/// </summary>
	/// <remarks>
	/// デフォルトでは何も処理されていません。
	/// </remarks>
	private void OnOpened()
	{
	}

	/// <summary>
	/// 閉じた時に呼び出されるメソッド
	/// </summary>
	/// <remarks>
	/// 隠す設定にしていたら、オブジェクトごと非表示化します。
	/// </remarks>
	private void OnClosed()
	{
		if( m_bAutoVisibleChange )
		{
			IsVisible = false;
		}

		if( m_ClosedCallback != null )
		{
			// The field is cleared before the call, so a callback that calls Close or Open again
			// can register a new callback without it being wiped.
			var Callback = m_ClosedCallback;
			m_ClosedCallback = null;
			Callback();
		}
	}

	/// <summary>
	/// ボタンが押された時に呼び出されるコールバック
	/// </summary>
	/// <remarks>
	/// ボタン列挙体が実際に押されたら、決められたコールバック先を呼び出します。
	/// </remarks>
	/// <param name="i_eButton">ボタン列挙体</param>
	public void OnButtonClicked( EButton i_eButton )
	{
		// コールバックが登録されていたら。
		if( m_OnButtonClieckCallback != null )
		{
			// コールバックを呼び出す。
			m_OnButtonClieckCallback(i_eButton);
		}
	}

	/// <summary>
	/// 開く
	/// </summary>
	public void Open()
	{
		// The fade starts even when the state check below returns early.
		MyTween.FadeAlpha(gameObject, 1.0f, 0.5f, 0.0f);

		if( (m_eWinState == EWindowState.Opening) ||  (m_eWinState == EWindowState.Opened) )
		{
			return;
		}

		// 開こうとしているけど、一応開いているかもしれない。
		if( m_eWinState == EWindowState.Closing )
		{
			// 問答無用で開いた状態に持ち込む。
			OnClosed();	// ※開いた状態にしてしまうと処理が冗長になってしまうので、先にクローズ後のメソッドを呼び出す。
		}

		// 隠す設定にしていたら、オブジェクトごと表示化する。
		if( m_bAutoVisibleChange )
		{
			IsVisible = true;
		}
		// The sound plays only on a real transition into Opening, never when the window is already
		// opening or open.
		CMonoSingleton<CAdxManager>.Instance.PlaySysSE( CAdxManager.SeId_IG_WeaponWin );
		m_eWinState = EWindowState.Opening;	// 開く処理中にする。
	}

	/**
	 * @brief マウスをボタンから離したかどうか
	 */
	public void MouseUp()
	{
		// When the drag ends over an item, its id is cast to EButton, so ids must match the slot
		// numbers 0 to 4 or -1 for Back. Releasing over no item closes the window.
		if (dragSelect.selectedItem!=null) {
			OnButtonClicked ((CUIHudWeaponSelect.EButton)dragSelect.selectedItem.id);
		} else {
			Close ();
		}
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	/// <param name="i_Callback">閉じた後に発動するコールバックメソッド</param>
	public void Close(Action i_Callback = null)
	{
		MyTween.FadeAlpha(gameObject, 0.0f, 0.5f, 0.0f);

		// When the window is already closed, the callback runs at once and is not stored.
		if( m_eWinState == EWindowState.Closed )
		{
			if( i_Callback != null )
			{
				i_Callback();
			}
			return;
		}

		m_eWinState = EWindowState.Closing;
		// A later Close before the animation ends replaces this callback, so the earlier one never
		// runs.
		m_ClosedCallback = i_Callback;
	}

	/// <summary>
	/// 武器スロットの内容を変更する
	/// </summary>
	/// <param name="i_Slot">編集したい武器スロット[0～4]</param>
	/// <param name="i_Weapon">反映する武器情報（nullで空にする）</param>
	public void SetWeapon( int i_Slot, AWeapon i_Weapon )
	{
		CWeaponSlot Slot = GetWeaponSlot(i_Slot);
		if( Slot == null )
		{
			return;
		}

		Slot.SetContents(i_Weapon);
	}

	/// <summary>
	/// 武器スロットが選択可能かどうかを設定する
	/// </summary>
	/// <param name="i_Slot">編集したい武器スロット[0～4]</param>
	/// <param name="i_bEquippable">装備可能な武器ならtrue</param>
	public void SetEquippable( int i_Slot, bool i_bEquippable )
	{
		CWeaponSlot Slot = GetWeaponSlot(i_Slot);
		if( Slot == null )
		{
			return;
		}

		Slot.IsEquippable = i_bEquippable;
	}

	/// <summary>
	/// 武器スロットが装備済みかどうかを設定する
	/// </summary>
	/// <param name="i_Slot">編集したい武器スロット[0～4]</param>
	/// <param name="i_bEquipping">装備済みならtrue</param>
	public void SetEquipping( int i_Slot, bool i_bEquipping )
	{
		CWeaponSlot Slot = GetWeaponSlot(i_Slot);
		if( Slot == null )
		{
			return;
		}

		Slot.IsEquipping = i_bEquipping;
	}

	/// <summary>
	/// アウェイク処理
	/// </summary>
	/// <remarks>
	/// 初回更新（または有効化直後の更新）の前に実行されます。
	/// アセット読み込みの直後にコスト重めの処理をさせるのに適しています。
	/// 例：UnityEngineで用意されているGetComponentの呼び出しなど
	/// </remarks>
	protected virtual void Awake()
	{
		// DragSelect must be on the same object; MouseUp and UpdateHilite read it without a null
		// check.
		dragSelect = GetComponent<DragSelect>();
		// 初期化.
		m_bAutoVisibleChange = true;

		if( m_FadeBg0 != null ) m_FadeBg0Color = m_FadeBg0.color;
		if( m_FadeBg1 != null ) m_FadeBg1Color = m_FadeBg1.color;

		if( m_BackButton != null )
		{
			m_BackButton.onClick.AddListener(() => { OnButtonClicked(EButton.Back); });
		}
		if( m_WeaponSlot0 != null && m_WeaponSlot0.button != null)
		{
			m_WeaponSlot0.button.onClick.AddListener(() => { OnButtonClicked(EButton.WeaponSlot0); });
		}
		if( m_WeaponSlot1 != null && m_WeaponSlot1.button != null )
		{
			m_WeaponSlot1.button.onClick.AddListener(() => { OnButtonClicked(EButton.WeaponSlot1); });
		}
		if( m_WeaponSlot2 != null && m_WeaponSlot2.button != null )
		{
			m_WeaponSlot2.button.onClick.AddListener(() => { OnButtonClicked(EButton.WeaponSlot2); });
		}
		if( m_WeaponSlot3 != null && m_WeaponSlot3.button != null )
		{
			m_WeaponSlot3.button.onClick.AddListener(() => { OnButtonClicked(EButton.WeaponSlot3); });
		}
		if( m_WeaponSlot4 != null && m_WeaponSlot4.button != null )
		{
			m_WeaponSlot4.button.onClick.AddListener(() => { OnButtonClicked(EButton.WeaponSlot4); });
		}

		// This is a static field, so the colour from the last window to wake applies to every
		// CWeaponSlot.
		CWeaponSlot.s_AmmoEmptyTextColor = m_AmmoEmptyTextColor;

		m_eWinState = EWindowState.Closed;
		// This applies the closed look at once: clear backgrounds, flat slots and no back button.
		SetWindowOpenRatio( 0.0f );
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	/// <remarks>
	/// 機能有効が有効な間、毎フレーム実行されます。
	/// </remarks>
	protected virtual void Update()
	{
		switch( m_eWinState )
		{
		case EWindowState.Opening:
			// A rate of 5 per second takes the ratio from 0 to 1 in about 0.2 s.
			SetWindowOpenRatio( (m_OpenRatio + (5.0f * Time.deltaTime)) );
			if( 1.0f <= m_OpenRatio )
			{
				// 開門が終了。
				m_eWinState = EWindowState.Opened;	// 開いた状態に設定。
				OnOpened();						// 開いた状態に移行した時に実行するメソッドを実行する。
			}
			break;
		case EWindowState.Opened:
			// 特に猶予の必要な処理なし。
			break;
		case EWindowState.Closing:
			SetWindowOpenRatio( (m_OpenRatio - (5.0f * Time.deltaTime)) );
			if( m_OpenRatio <= 0.0f )
			{
				// 閉門が終了。
				m_eWinState = EWindowState.Closed;	// 閉じた状態に設定。
				OnClosed();						// 閉じた状態に移行した時に実行するメソッドを実行する。
			}
			break;
		}

		UpdateHilite();
	}

	/**
	 * @brief 選択ハイライトを処理する
	 */
	private void UpdateHilite()
	{
		for( int Index = 0; Index < MAX_WEAPONSLOT_COUNT; ++Index )
		{
			CWeaponSlot WeaponSlot = GetWeaponSlot(Index);
			// Every slot and its multImgSelect are used without null checks, so all five slots
			// must be assigned.
			if (dragSelect.selectedItem != null && dragSelect.selectedItem.id == Index)
			{
				WeaponSlot.multImgSelect.Hilite ();
			}
			else
			{
				WeaponSlot.multImgSelect.UnHilite ();
			}
		}
	}

	#endregion // protected.

	#region private.

	/// <summary>
	/// 武器スロットの最大登録数
	/// </summary>
	private const int MAX_WEAPONSLOT_COUNT = 5;

	DragSelect dragSelect;

	/// <summary>
	/// 各武器スロット領域
	/// </summary>
	[SerializeField]
	private CWeaponSlot m_WeaponSlot0 = null;
	[SerializeField]
	private CWeaponSlot m_WeaponSlot1 = null;
	[SerializeField]
	private CWeaponSlot m_WeaponSlot2 = null;
	[SerializeField]
	private CWeaponSlot m_WeaponSlot3 = null;
	[SerializeField]
	private CWeaponSlot m_WeaponSlot4 = null;

	/// <summary>
	/// 戻るボタン
	/// </summary>
	/// <remarks>
	/// 登録する時はNGUIのバックトリガーのみを登録して下さい。
	/// パネルなど含めて登録すると、ウィンドウが開いた時にそのタイミングでは
	/// まだ開いていない事になっているため、タイミング最悪で即終了します。
	/// </remarks>
	[SerializeField]
	private Button m_BackButton = null;

	[SerializeField]
	private Color m_AmmoEmptyTextColor;

	/// <summary>
	/// フェード背景
	/// </summary>
	/// <remarks>
	/// フェード表示をしたい場合は指定して下さい。
	/// </remarks>
	[SerializeField]
	private Image m_FadeBg0 = null;	// フェード背景0
	[SerializeField]
	private Image m_FadeBg1 = null;	// フェード背景1

	/// <summary>
	/// ウィンドウ状態
	/// </summary>
	private EWindowState m_eWinState = EWindowState.Closed;

	/// <summary>
	/// 開き具合
	/// </summary>
	private float m_OpenRatio = 0.0f;

	// フェード背景の元々の色
	private Color m_FadeBg0Color;
	private Color m_FadeBg1Color;

	/// <summary>
	/// ボタンが押された時に呼び出されるコールバック
	/// </summary>
	/// <remarks>
	/// UI子要素のボタンが押された時のコールバックを受け取ります。
	/// </remarks>
	private Action< EButton > m_OnButtonClieckCallback = null;

	/// <summary>
	/// ウィンドウが閉じた時に発動するコールバックメソッド
	/// </summary>
	private Action m_ClosedCallback = null;

	/// <summary>
	/// 自動でウィンドウの表示/非表示を切り替えるかどうか
	/// </summary>
	private bool m_bAutoVisibleChange;

	#endregion // private.
}
