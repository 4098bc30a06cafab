using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.FFT;

/// <summary>
/// Device model key and typed access for <see cref="FftNumberOfDataSamplesParameter"/>.
/// </summary>
public interface IFftNumberOfDataSamplesParameter : ILongParameter
{
}
