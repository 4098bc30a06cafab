namespace Ralrarex.Common.IoLink.JsonIntegration;

/// <summary>
/// One port's device state together with the return code of the request that read it (0: read).
/// </summary>
public class DeviceState
{
    public int PortId { get; set; }

    public PortState State { get; set; }

    public int ReturnCode { get; set; }
}
