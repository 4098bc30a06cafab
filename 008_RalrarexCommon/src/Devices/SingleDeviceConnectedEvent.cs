namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Published when a connect or search ended with one device connected, by its parameters.
    /// </summary>
    public class SingleDeviceConnectedEvent
    {
        public SingleDeviceConnectedEvent(IDeviceConnectionParameters connectionParameters)
        {
            ConnectionParameters = connectionParameters;
        }

        public IDeviceConnectionParameters ConnectionParameters { get; }
    }
}
