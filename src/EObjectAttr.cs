/// <summary>
/// Object attribute kinds, with None as the zero default value.
/// </summary>
public enum EObjectAttr
{
    None = 0,
    LiveAmmunition,
    Optics
}
