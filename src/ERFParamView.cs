/// <summary>
/// 武器のパラメータ表示種別
/// </summary>
public enum ERFParamView
{
    /// <summary>
    /// The order here sets the display order of weapon parameters, and entries are implicit from
    /// zero.
    /// </summary>
    DamageToHuman,           //  対人ダメージ（通常弾）
    DamageToMaterial,        //  対物ダメージ（特殊弾）
    MaxMagazineAmmoCount,    //  装弾数
    MaxSpareAmmoCount,       //  携帯弾数
    MuzzleBlur,              //  誤差（平均）
    BalisticAngle,           //  散弾角度
    MaxRange,                //  射程
    FireInterval,            //  単発感覚
    DamageAreaMaxRange,      //  爆発範囲
}
