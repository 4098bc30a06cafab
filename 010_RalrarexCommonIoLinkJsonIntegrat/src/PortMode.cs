namespace Ralrarex.Common.IoLink.JsonIntegration;

/// <summary>
/// Numeric values are explicit, so existing values must not be renumbered.
/// </summary>
public enum PortMode
{
    Disabled = 0, // disabled port
    DigitalIn = 1, // digital input
    DigitalOut = 2, // digital output
    IoLink = 3,
    IoLinkManual = 4
}
