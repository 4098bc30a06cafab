using System;
using Ralrarex.Common.Flex.DeviceDescription;

namespace Ralrarex.Common.Flex.Devices
{
    /// <summary>
    /// The data item and sensor variable factories of a description's protocol. FlexCom and
    /// ConfigBus have no data item factory in this part, so their descriptions are refused.
    /// </summary>
    public class FlexFactorySelector : IFlexFactorySelector
    {
        public IDataItemFactory GetDataItemFactory(FlexDeviceDescription description)
        {
            return description.ProtocolType switch
            {
                FlexProtocolType.ModBus => new ModBus.DataItemFactory(),
                FlexProtocolType.Slim => new Slim.DataItemFactory(),
                FlexProtocolType.Cpx => new Cpx.DataItemFactory(),
                _ => throw new NotSupportedException($"No data item factory for {description.ProtocolType} devices.")
            };
        }

        public IFlexSensorVariableFactory GetSensorVariableFactory(FlexDeviceDescription description)
        {
            return description.ProtocolType switch
            {
                FlexProtocolType.ModBus => new ModBus.SensorVariableFactory(),
                FlexProtocolType.Slim => new Slim.SensorVariableFactory(),
                FlexProtocolType.Cpx => new Cpx.SensorVariableFactory(),
                FlexProtocolType.FlexCom => new FlexCom.SensorVariableFactory(),
                _ => throw new NotSupportedException($"No sensor variable factory for {description.ProtocolType} devices.")
            };
        }
    }
}
