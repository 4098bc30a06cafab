using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters;

/// <summary>
/// Device model key of <see cref="DisableGeneralDiagnosisParameter"/>.
/// </summary>
public interface IDisableGeneralDiagnosisParameter : IBooleanParameter
{
}
