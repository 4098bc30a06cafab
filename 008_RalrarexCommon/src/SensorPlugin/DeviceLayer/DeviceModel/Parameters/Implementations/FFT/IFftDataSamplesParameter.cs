using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.OctetString;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.FFT;

/// <summary>
/// Device model key and typed access for <see cref="FftDataSamplesParameter"/>.
/// </summary>
public interface IFftDataSamplesParameter : IOctetStringParameter
{
}
