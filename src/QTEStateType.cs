/// <summary>
/// QTE phases numbered 0 to 3; NONE is 0 and so the default of a new field.
/// </summary>
public enum QTEStateType
{
    NONE,
    QTEStart,
    QTERun,
    QTEEnd
}
