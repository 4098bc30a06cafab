/*
 * Wraps a long-valued device parameter as the intensity value and provides a static factory for
 * its builder. Runtime behaviour comes entirely from the long decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    public class IntensityValueParameter : LongParameterDecoratorBase, IIntensityValueParameter
    {
        #region Ctor

        public IntensityValueParameter(LongParameter parameter)
            : base(parameter)
        {
            
        }

        #endregion

        #region Public methods

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Targets subindex 1 of the same measurement-values variable as the attenuation
            // builder, but sets no unit and no limits.
            return new LongParameterBuilder<IntensityValueParameter>()
                .WithVariableId("V_MeasurementValues")
                .WithSubIndex(1)
                .WithTitle("Intensity value");
        }

        #endregion
    }
}
