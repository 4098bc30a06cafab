/*
 * Declares configuration of a single port: setting or reading its configuration, pushing in a new
 * port mode, and a PortModeChanged event.
 */
namespace Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;

public interface ICanConfigurePortMode
{
    event EventHandler PortModeChanged;

    Task SetPortModeConfiguration(PortModeConfiguration portModeConfiguration);

    Task SetPortConfiguration(PortConfiguration portConfiguration);

    PortConfiguration GetPortConfiguration();

    void UpdatePortMode(PortMode portMode);
}
