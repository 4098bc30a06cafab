/*
 * Declares a long-valued winch circumference parameter that also provides a factor through
 * IFactorProvidingParameter and reports whether inch is the active unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application
{
    public interface IWinchCircumferenceParameterBase : ILongParameter, IFactorProvidingParameter
    {
        /// <returns>True when active Unit is Inch.</returns>
        bool UnitIsInchActive();
    }
}
