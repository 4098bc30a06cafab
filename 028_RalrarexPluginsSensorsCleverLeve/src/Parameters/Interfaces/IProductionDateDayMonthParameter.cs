using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

/// <summary>
/// Device model key of the day and month of the production date.
/// </summary>
public interface IProductionDateDayMonthParameter : ILongParameter
{
}
