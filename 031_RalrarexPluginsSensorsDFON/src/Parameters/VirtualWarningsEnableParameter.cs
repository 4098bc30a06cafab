/*
 * Defines an on/off switch for warnings that is marked IVirtualParameter. It is built with
 * VirtualLongParameterBuilder, and its states come from its own enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;


namespace Ralrarex.Plugins.Sensors.DFON.Parameters
{
    public class VirtualWarningsEnableParameter : LongParameterDecoratorBase, IVirtualParameter
    {
        public enum States
        {
            Disabled = 0,
            Enabled = 1,
        }

        /// <summary>
        /// Takes ILongParameter rather than the concrete LongParameter that the other parameters
        /// here accept.
        /// </summary>
        public VirtualWarningsEnableParameter(ILongParameter parameter) : base(parameter) { }

        /// <summary>
        /// The variable id comes from nameof, so renaming the class changes the id string.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new VirtualLongParameterBuilder<VirtualWarningsEnableParameter>()
                .WithVariableId(nameof(VirtualWarningsEnableParameter))
                .WithSubIndex(0)
                .WithTitle("Enable warnings")
                .WithStates<States>();
    }
}
