/*
 * Wraps the device's long-valued Refresh variable, adding no behavior beyond the base decorator;
 * its builder binds it to that variable at sub-index 0 and gives it no title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters
{
    public class RefreshParameter : LongParameterDecoratorBase,
        IRefreshParameter
    {
        public RefreshParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<RefreshParameter>()
                .WithVariableId("Refresh")
                .WithSubIndex(0);
        }
    }
}
