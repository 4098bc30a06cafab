/*
 * Exposes sub-index 1 of the measurement-values variable as a typed long parameter titled "Level".
 * All value handling is delegated to the wrapped LongParameter through the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    public class LevelParameter : LongParameterDecoratorBase, ILevelParameter
    {
        public LevelParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// This builder is configured with an object initializer instead of the fluent extensions.
        /// It asks for a 1000 ms update interval and marks the value as unitless.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<LevelParameter>
            {
                Id = Common.SensorPlugin.DeviceLayer.DeviceModel.VariableIdentifier.V_MeasurementValues,
                SubIndex = 1,
                UpdateIntervalMs = 1000,
                Title = "Level",
                Unit = Unit.None,
            };
    }
}
