/*
 * Wraps a LongParameter as ISsc1TeachPointOffsetParameter. GetBuilder ties it to subindex 1 of
 * variable "V_SwitchpointSettings", titled "Teach point offset", in percent.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

namespace Ralrarex.Plugins.Sensors.OTxxx.Parameter
{
    public class Ssc1TeachPointOffsetParameter : LongParameterDecoratorBase, ISsc1TeachPointOffsetParameter
    {
        #region Constructor

        public Ssc1TeachPointOffsetParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        #endregion Constructor

        #region Builder

        /// <summary>
        /// The type argument makes the builder produce this decorator. Subindex 1 separates it from
        /// SSC 2's offset at subindex 11 of the same variable. A factor of 1 leaves values
        /// unscaled, so a raw 25 reads as 25 %, and entries are limited to -50 through 50.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc1TeachPointOffsetParameter>()
                .WithVariableId("V_SwitchpointSettings")
                .WithSubIndex(1)
                .WithTitle("Teach point offset")
                .WithUnit(Unit.Percentage)
                .WithFactor(1d)
                .WithMinLimit(-50d)
                .WithMaxLimit(50d);
        }

        #endregion Builder
    }
}
