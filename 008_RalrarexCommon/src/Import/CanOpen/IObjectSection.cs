namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// One object list of a device description (mandatory, optional or manufacturer objects); no caller
/// reads members of it yet.
/// </summary>
public interface IObjectSection
{
}
