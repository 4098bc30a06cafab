using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Plugins.Sensors.Conductivity.Signals;

/// <summary>
/// Device model key and typed access for <see cref="OutputCurrentConductivityConcentrationSignal"/>.
/// </summary>
public interface IOutputCurrentConductivityConcentrationSignal : INumericSignal
{
}
