using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// Base of the switches' overlay functions; the PNP and NPN variants map the raw values to these
/// states.
/// </summary>
public abstract class OverlayFunctionParameterBase : LongParameterDecoratorBase
{
    protected OverlayFunctionParameterBase(LongParameter parameter) : base(parameter)
    {
    }

    public enum States
    {
        NoOverlay,
        High,
        Low,
        Float
    }
}
