/*
 * Supplies the octet string base parameter that DeviceParameterBuilder.Build wraps into TBuilderOf
 * before it copies the common settings and runs the initializer.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.OctetString;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    /// <summary>
    /// Builds an OctetStringParameter bound to Id and SubIndex, wrapped into TBuilderOf.
    /// </summary>
    public class OctetStringParameterBuilder<TBuilderOf> : DeviceParameterBuilder<TBuilderOf>
        where TBuilderOf : IDeviceParameter
    {
        #region Methods

        protected override IDeviceParameter CreateBaseParameter()
        {
            // An UpdateIntervalMs of zero picks the constructor without an interval, so the
            // parameter gets no cyclic update.
            return UpdateIntervalMs > 0 ? new OctetStringParameter(Id, SubIndex, UpdateIntervalMs) : new OctetStringParameter(Id, SubIndex);
        }

        #endregion
    }
}
