namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// A connection whose ConnectAsync hands back an IO-Link master API; the master factory builds
    /// masters for these.
    /// </summary>
    public interface IIoLinkMasterConnection : IDeviceConnection
    {
    }
}
