namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// The dummy usage section of a device description (see DummyUsageKeys); no caller reads members
/// of it yet.
/// </summary>
public class DummyUsage
{
}
