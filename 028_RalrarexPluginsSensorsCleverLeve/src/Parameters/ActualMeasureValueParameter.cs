/*
 * Wraps a LongParameter in a decorator that also presents it as actual-measure data and as
 * something whose updates can be suspended. GetBuilder returns a builder that creates this type
 * with a fixed variable id, title and percentage unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters {
    public class ActualMeasureValueParameter : LongParameterDecoratorBase, IActualMeasureValueData, ICanSuspendUpdate {
        public ActualMeasureValueParameter(LongParameter parameter) : base(parameter) {
        }

        /// <summary>
        /// Plain settable flag required by ICanSuspendUpdate; this class itself never reads it.
        /// </summary>
        public bool SuspendUpdate { get; set; }

        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<ActualMeasureValueParameter>()
                .WithVariableId("Actual measure")
                .WithTitle("Actual measure")
                .WithUnit(Unit.Percentage);
    }
}
