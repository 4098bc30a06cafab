/*
 * Defines the channel-configuration parameter at sub-index 4 of "V_ChannelConfig". The class only
 * wraps a LongParameter through the shared base decorator. GetBuilder describes how the parameter
 * is built, and the builder's generic argument names this class as the wrapper.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Channel
{
    public class DioChannelConfigurationParameter4 : IDioChannelConfigurationParameterBase, IDioChannelConfigurationParameter4
    {
        public DioChannelConfigurationParameter4(LongParameter parameter)
            : base(parameter)
        { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // States resolves to the enum inherited from the base class, so the choices are
            // Automatic (0), Input (1) and Output (2).
            return new LongParameterBuilder<DioChannelConfigurationParameter4>()
                .WithVariableId("V_ChannelConfig")
                .WithSubIndex(4)
                .WithStates<DioChannelConfigurationParameter4.States>()
                .WithTitle("Pin 2 (CH11)");
        }
    }
}
