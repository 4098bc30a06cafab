namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// The factory that builds IO-Link masters for IIoLinkMasterConnection connections.
    /// </summary>
    public interface IIoLinkMasterFactory
    {
    }
}
