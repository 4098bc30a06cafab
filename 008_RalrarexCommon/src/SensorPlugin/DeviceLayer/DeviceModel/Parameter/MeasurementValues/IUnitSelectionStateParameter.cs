using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementValues;

/// <summary>
/// Device model key and typed access for <see cref="UnitSelectionStateParameter"/>.
/// </summary>
public interface IUnitSelectionStateParameter : IStateParameter
{
}
