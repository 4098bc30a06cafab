namespace Ralrarex.Common.IoLink.JsonIntegration;

/// <summary>
/// One port's process data as read from the master. Data is valid only when ReturnCode is 0.
/// </summary>
public class ProcessData
{
    public int PortId { get; set; }
    public byte[] Data { get; set; }
    public int ReturnCode { get; set; }
}
