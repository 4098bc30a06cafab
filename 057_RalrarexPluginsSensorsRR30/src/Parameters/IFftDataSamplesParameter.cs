using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.OctetString;

namespace Ralrarex.Plugins.Sensors.RR30.Parameters;

/// <summary>
/// Device model key and typed access for <see cref="FftDataSamplesParameter"/>.
/// </summary>
public interface IFftDataSamplesParameter : IOctetStringParameter
{
}
