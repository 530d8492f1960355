/// <summary>
/// A class with no members; it carries only its name.
/// </summary>
public class GeneralSharingiOSBridge
{
}
