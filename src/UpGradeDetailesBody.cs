/*
 * Fills a character's stat panel: max health and weapon capacity as grouped whole numbers, defense
 * with one decimal. SetParam writes one set of values and shows or hides all three rise texts
 * together; ChangeSetParam writes the after values through it, then sets each rise text from after
 * minus before, so a stat that did not change hides its own text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// キャラ強化結果の能力値欄: the values of one level, or the after values with their rise
/// </summary>
public class UpGradeDetailesBody : MonoBehaviour
{
	[SerializeField] private Text hp = null;
	[SerializeField] private Text defend = null;
	[SerializeField] private Text capacity = null;
	[SerializeField] private Text hpDiff = null;
	[SerializeField] private Text defendDiff = null;
	[SerializeField] private Text capacityDiff = null;

	/// <summary>
	/// i_HideDiff hides the rise texts (the "before" column).
	/// </summary>
	public void SetParam( ICharacterDef i_Def, ICharacterPerfParams i_Param, bool i_HideDiff )
	{
		if( i_Param == null ) return;
		if( hp != null ) hp.text = i_Param.MaxHealth.ToString( "n0" );
		if( defend != null ) defend.text = i_Param.Defense.ToString( "0.0" );
		if( capacity != null ) capacity.text = i_Param.MaxWeaponWeight.ToString( "n0" );
		SetDiffActive( !i_HideDiff );
	}

	public void ChangeSetParam( ICharacterDef i_Def, ICharacterPerfParams i_Before, ICharacterPerfParams i_After )
	{
		SetParam( i_Def, i_After, false );
		// Without both sides no rise can be computed, so all rise texts are hidden; a null i_After
		// also left the value texts untouched.
		if( i_Before == null || i_After == null ) { SetDiffActive( false ); return; }
		SetDiff( hpDiff, i_After.MaxHealth - i_Before.MaxHealth, "n0" );
		SetDiff( defendDiff, i_After.Defense - i_Before.Defense, "0.0" );
		SetDiff( capacityDiff, i_After.MaxWeaponWeight - i_Before.MaxWeaponWeight, "n0" );
	}

	private void SetDiffActive( bool i_Active )
	{
		if( hpDiff != null ) hpDiff.gameObject.SetActive( i_Active );
		if( defendDiff != null ) defendDiff.gameObject.SetActive( i_Active );
		if( capacityDiff != null ) capacityDiff.gameObject.SetActive( i_Active );
	}

	/// <summary>
	/// A rise shows "+n"; no change hides the text.
	/// </summary>
	private static void SetDiff( Text i_Text, float i_Diff, string i_Format )
	{
		if( i_Text == null ) return;
		i_Text.gameObject.SetActive( i_Diff != 0f );
		// Example: Defense 12.0 to 13.5 shows "+1.5"; a drop keeps ToString's own minus, e.g.
		// "-2".
		i_Text.text = ( ( 0f < i_Diff ) ? "+" : string.Empty ) + i_Diff.ToString( i_Format );
	}
}
