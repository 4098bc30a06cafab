/*
 * Immutable pairing of a port mode configuration with a pin 2 mode, both fixed in the constructor.
 */
namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

public class PortConfiguration
{
    public PortConfiguration(PortModeConfiguration portMode, Pin2Mode pin2Mode)
    {
        PortMode = portMode;
        Pin2Mode = pin2Mode;
    }

    public PortModeConfiguration PortMode { get; }
    public Pin2Mode Pin2Mode { get; }
}
