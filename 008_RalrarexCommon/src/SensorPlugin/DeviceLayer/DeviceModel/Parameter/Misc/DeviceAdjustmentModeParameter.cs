/*
 * Models the device adjustment mode as a long parameter whose values are named states. GetBuilder
 * binds V_DeviceAdjustmentMode at sub-index 65 and passes two states through
 * WithOverwritingStates. The constructor wraps the built long parameter in the decorator base. The
 * nested enum supplies the identifiers for those states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode.DeviceAdjustmentModeParameter.DeviceAdjustmentModes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode
{
    public class DeviceAdjustmentModeParameter : LongParameterDecoratorBase, IDeviceAdjustmentModeParameter
    {
        public DeviceAdjustmentModeParameter(LongParameter parameter) : base(parameter)
        {
        }
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Raw 0 is labelled Remote and raw 1 Local, matching the enum numbers, and each entry
            // passes its label text directly. No title is set on this builder.
            var builder =
                new LongParameterBuilder<DeviceAdjustmentModeParameter>()
                    .WithVariableId("V_DeviceAdjustmentMode")
                    .WithSubIndex(65)
                    .WithOverwritingStates(
                        new List<DeviceState>
                        {
                            new DeviceState(0, DeviceAdjustmentModes.Remote, "Remote"),
                            new DeviceState(1, Local, "Local"),
                        });

            return builder;
        }

        /// <summary>
        /// Each enum number equals the raw device value registered for it, so a cast from the raw
        /// value gives the same member as the state list.
        /// </summary>
        public enum DeviceAdjustmentModes
        {
            Remote = 0,
            Local = 1,
        }
    }
}
