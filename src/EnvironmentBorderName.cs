/// <summary>
/// 環境境界線の名称
/// </summary>
[System.SerializableAttribute]
public enum EnvironmentBorderName
{
    /// <summary>
    /// North is zero; the values count in a fixed counter-clockwise order.
    /// </summary>
    North,
    West,
    South,
    East,
}
