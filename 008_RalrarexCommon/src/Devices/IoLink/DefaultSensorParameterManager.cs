namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Saves and restores all read-write parameters of a sensor, with no choice offered.
    /// </summary>
    public class DefaultSensorParameterManager : SensorParameterManagerBase
    {
    }
}
