/*
 * Long parameter for a speed unit that acts as a unit provider and exposes its current Unit.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public interface ISpeedUnitParameter : ILongParameter, Parameters.ProvidingInterfaces.IUnitProvidingParameter
    {
        Unit ActualUnit { get; }
}
}
