using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    /// <summary>
    /// Builds a long parameter that no device variable holds: its value is kept by the model
    /// (<see cref="LongUiParameter"/>), with the states, unit, factor and limits the builder is
    /// given; its variable id only names it.
    /// </summary>
    public class VirtualLongParameterBuilder<TBuilderOf> : LongParameterBuilder<TBuilderOf>
        where TBuilderOf : IDeviceParameter
    {
        protected override IDeviceParameter CreateBaseParameter()
        {
            return new LongUiParameter();
        }
    }
}
