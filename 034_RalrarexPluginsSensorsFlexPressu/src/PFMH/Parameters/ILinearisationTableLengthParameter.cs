using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

/// <summary>
/// Device model key of the number of linearisation table points.
/// </summary>
public interface ILinearisationTableLengthParameter : ILongParameter
{
}
