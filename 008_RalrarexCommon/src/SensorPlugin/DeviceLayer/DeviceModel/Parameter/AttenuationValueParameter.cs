/*
 * Wraps a long-valued device parameter as the attenuation value and supplies a static factory for
 * its builder. Beyond that factory, all behaviour comes from the long decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    public class AttenuationValueParameter : LongParameterDecoratorBase, IAttenuationValueParameter
    {
        #region Ctor

        public AttenuationValueParameter(LongParameter parameter)
            : base(parameter)
        {
            
        }

        #endregion

        #region Public methods

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each call returns a new builder. It targets subindex 1 of the measurement-values
            // variable, with no unit and with limits 0 and 32767.
            return new LongParameterBuilder<AttenuationValueParameter>()
                .WithVariableId("V_MeasurementValues")
                .WithSubIndex(1)
                .WithTitle("Attenuation value")
                .WithUnit(Unit.None)
                .WithMinLimit(0)
                .WithMaxLimit(32767);
        }

        #endregion
    }
}
