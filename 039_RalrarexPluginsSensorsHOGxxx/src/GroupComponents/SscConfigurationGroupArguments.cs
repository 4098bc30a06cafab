/*
 * Bundles a device model with an IHogSscStateParameter; the constructor stores both without checks
 * in get-only properties, so neither reference changes afterwards.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

namespace Ralrarex.Plugins.Sensors.HOGxxx.GroupComponents
{
    public class SscConfigurationGroupArguments<T>
        where T : IDeviceModel
    {
        public SscConfigurationGroupArguments(T deviceModel, IHogSscStateParameter sscStateParameter)
        {
            DeviceModel = deviceModel;
            SscStateParameter = sscStateParameter;
        }

        public T DeviceModel { get; }

        public IHogSscStateParameter SscStateParameter { get; }
    }
}
