/// <summary>
/// Empty class that declares no fields, methods or constants.
/// </summary>
public class Defines
{
}
