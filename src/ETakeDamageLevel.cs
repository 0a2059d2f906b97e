/// <summary>
///  ダメージ受付レベル
/// </summary>
public enum ETakeDamageLevel
{
    /// <summary>
    /// Disable is zero, so the default is to accept no damage at all.
    /// </summary>
    Disable,               // 受付停止
    Enable,                // ダメージ有効
    EnableButNoDamage,     // 敵の攻撃対象にし、ターンバレットSEを鳴らすが、ダメージ０(シールド耐久値は低下する）
}
