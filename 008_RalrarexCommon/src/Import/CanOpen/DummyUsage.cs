namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// The dummy usage section of a device description (see DummyUsageKeys): the dummy types the
/// device lets be mapped into its PDOs.
/// </summary>
public class DummyUsage
{
    public DummyDataTypes SupportedTypes { get; set; }
}
