/*
 * Contract for a long-valued parameter that also provides a factor and reports whether its value
 * means clockwise.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
    public interface IDirectionParameter : ILongParameter, IFactorProvidingParameter
    {
        bool DirectionIsCw();
    }
}
