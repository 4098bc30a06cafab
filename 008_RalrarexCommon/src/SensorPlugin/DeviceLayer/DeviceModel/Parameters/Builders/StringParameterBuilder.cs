using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    /// <summary>
    /// Builds a StringParameter bound to Id and SubIndex, wrapped into TBuilderOf.
    /// </summary>
    public class StringParameterBuilder<TBuilderOf> : DeviceParameterBuilder<TBuilderOf>
        where TBuilderOf : IDeviceParameter
    {
        #region Methods

        protected override IDeviceParameter CreateBaseParameter()
        {
            return UpdateIntervalMs > 0 ? new StringParameter(Id, SubIndex, UpdateIntervalMs) : new StringParameter(Id, SubIndex);
        }

        #endregion
    }
}
