/*
 * Wraps a device long parameter as the raw minimum of a range, and supplies a static builder that
 * sets its variable id, title and meter unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
    public class RangeMinParameter : LongParameterDecoratorBase, IRangeMinParameter
    {
        public RangeMinParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The variable id and the title use the same text. RangeMinScaledParameter names this type
        /// as a source, so a change here also reaches that calculated value.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<RangeMinParameter>()
                .WithVariableId("Range min.")
                .WithTitle("Range min.")
                .WithUnit(Unit.Meter);
        }
    }
}
