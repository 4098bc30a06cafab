namespace Ralrarex.Common.Devices.CanOpen.Safety;

/// <summary>
/// One SRDO of a device, by its number, and the configuration (COB-IDs) it works with.
/// </summary>
public class SrdoHandler
{
    public SrdoHandler(int srdoNumber, SrdoConfiguration configuration)
    {
        SrdoNumber = srdoNumber;
        Configuration = configuration;
    }

    public int SrdoNumber { get; }

    public SrdoConfiguration Configuration { get; private set; }

    /// <summary>
    /// The handler works with the given COB-IDs from now on.
    /// </summary>
    public void UpdateConfiguration(SrdoConfiguration configuration)
    {
        Configuration = configuration;
    }
}
