using UnityEngine;

/// <summary>
/// 　ガチャの着せ替えタブのメイン
/// </summary>
public class CGacha_Dresses : CGacha_BaseCategory
{
}
