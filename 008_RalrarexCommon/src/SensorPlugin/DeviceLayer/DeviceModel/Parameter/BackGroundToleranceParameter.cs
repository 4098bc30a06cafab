/*
 * Wraps a long-valued device parameter as the background tolerance and supplies a static factory
 * for its builder. All runtime behaviour comes from the long decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter
{
    public class BackGroundToleranceParameter : LongParameterDecoratorBase, IBackGroundToleranceParameter
    {
        #region Ctor

        public BackGroundToleranceParameter(LongParameter parameter)
            : base(parameter)
        {
            
        }

        #endregion

        #region Public methods

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each call returns a new builder. Unlike the attenuation builder, it sets no min or
            // max limit, only subindex 1, the title and a percentage unit.
            return new LongParameterBuilder<BackGroundToleranceParameter>()
                .WithVariableId("V_BackgroundTolerance")
                .WithSubIndex(1)
                .WithTitle("Background tolerance")
                .WithUnit(Unit.Percentage);
        }

        #endregion
    }
}
