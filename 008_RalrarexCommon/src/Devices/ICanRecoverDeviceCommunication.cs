namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// A connection that can bring the communication with its sensor back after a time-out (e.g.
    /// by reopening the port); the accessors retry once after it.
    /// </summary>
    public interface ICanRecoverDeviceCommunication
    {
        void RecoverDeviceCommunication();
    }
}
