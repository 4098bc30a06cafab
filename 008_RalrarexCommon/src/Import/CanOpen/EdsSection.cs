namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// One section of a description file as read from the file; no caller reads members of it yet.
/// </summary>
public class EdsSection
{
}
