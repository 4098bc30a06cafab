/*
 * Holds the four device parameters that define a line's two endpoints, with X always taken from
 * long parameters and Y from either long or float parameters depending on which constructor was
 * used, plus settable scale factors and range bounds. Y1, Y2 and GetParameters pick whichever Y
 * pair is present, so callers need not know which constructor built the set.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public class TwoPointParameterSet
{
    private readonly IFloatParameter _y1FloatParameter;
    private readonly IFloatParameter _y2FloatParameter;
    private readonly ILongParameter _x1LongParameter;
    private readonly ILongParameter _x2LongParameter;
    private readonly ILongParameter _y1LongParameter;
    private readonly ILongParameter _y2LongParameter;


    /// <summary>
    /// Both factors default to 1, and the Min/Max bounds below default to 0 until set.
    /// </summary>
    public double XFactor { get; set; } = 1;
    public double YFactor { get; set; } = 1;

    public TwoPointParameterSet(ILongParameter x1Parameter,
        ILongParameter x2Parameter,
        ILongParameter y1Parameter,
        ILongParameter y2Parameter)
    {
        _x1LongParameter = x1Parameter ?? throw new ArgumentNullException(nameof(x1Parameter));
        _x2LongParameter = x2Parameter ?? throw new ArgumentNullException(nameof(x2Parameter));
        _y1LongParameter = y1Parameter ?? throw new ArgumentNullException(nameof(y1Parameter));
        _y2LongParameter = y2Parameter ?? throw new ArgumentNullException(nameof(y2Parameter));
    }

    /// <summary>
    /// The long Y fields stay null here, which Y1, Y2 and GetParameters rely on to fall back to the
    /// float pair.
    /// </summary>
    public TwoPointParameterSet(ILongParameter x1Parameter,
        ILongParameter x2Parameter,
        IFloatParameter y1Parameter,
        IFloatParameter y2Parameter)
    {
        _x1LongParameter = x1Parameter ?? throw new ArgumentNullException(nameof(x1Parameter));
        _x2LongParameter = x2Parameter ?? throw new ArgumentNullException(nameof(x2Parameter));
        _y1FloatParameter = y1Parameter ?? throw new ArgumentNullException(nameof(y1Parameter));
        _y2FloatParameter = y2Parameter ?? throw new ArgumentNullException(nameof(y2Parameter));
    }

    public float X1 => _x1LongParameter.Value;
    public float X2 => _x2LongParameter.Value;
    /// <summary>
    /// The raw Value is read rather than a scaled one; a null long parameter falls through to the
    /// float parameter.
    /// </summary>
    public float Y1 => _y1LongParameter?.Value ?? _y1FloatParameter.Value;
    public float Y2 => _y2LongParameter?.Value ?? _y2FloatParameter.Value;

    public double MinX { get; set; }
    public double MaxX { get; set; }
    public double MinY { get; set; }
    public double MaxY { get; set; }

    public IEnumerable<IDeviceParameter> GetParameters()
    {
        // The order is always x1, x2, y1, y2, with each Y slot holding whichever parameter type
        // was supplied.
        return new List<IDeviceParameter> { _x1LongParameter, _x2LongParameter, _y1LongParameter ?? (IDeviceParameter)_y1FloatParameter, _y2LongParameter ?? (IDeviceParameter)_y2FloatParameter };
    }
}
