/*
 * Builds plain boolean device parameters from the builder's Id and SubIndex; no update interval is
 * passed to the parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    public class BoolParameterBuilder<TBuilderOf> : DeviceParameterBuilder<TBuilderOf>
        where TBuilderOf : IDeviceParameter
    {
        #region Methods

        protected override IDeviceParameter CreateBaseParameter()
        {
            return new BooleanParameter(Id, SubIndex);
        }

        #endregion
    }
}
