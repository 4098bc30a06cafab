/*
 * Wraps a LongParameter as ISsc2TeachPointOffsetParameter. GetBuilder ties it to subindex 11 of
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
    public class Ssc2TeachPointOffsetParameter : LongParameterDecoratorBase, ISsc2TeachPointOffsetParameter
    {
        #region Constructor

        public Ssc2TeachPointOffsetParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        #endregion Constructor

        #region Builder

        /// <summary>
        /// The type argument makes the builder produce this decorator. It matches the SSC 1 builder
        /// except for subindex 11 in place of 1. A factor of 1 leaves values unscaled, so a raw -30
        /// reads as -30 %, and entries are limited to -50 through 50.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc2TeachPointOffsetParameter>()
                .WithVariableId("V_SwitchpointSettings")
                .WithSubIndex(11)
                .WithTitle("Teach point offset")
                .WithUnit(Unit.Percentage)
                .WithFactor(1d)
                .WithMinLimit(-50d)
                .WithMaxLimit(50d);
        }

        #endregion Builder
    }
}
