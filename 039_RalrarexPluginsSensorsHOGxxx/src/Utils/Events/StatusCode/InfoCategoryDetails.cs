using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.Enums;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.StatusCode;

/// <summary>
/// The details of an info event: an external boot (bit 0), a USB boot (bit 1) and the parameter
/// operation (bits 2 and 3).
/// </summary>
public class InfoCategoryDetails(ushort bits)
{
    public bool ExternalBoot { get; } = (bits & 1 << 0) != 0;

    public bool USBBoot { get; } = (bits & 1 << 1) != 0;

    public ParameterOperation ParameterOperation { get; } = (ParameterOperation)((bits >> 2) & 0x03);
}
