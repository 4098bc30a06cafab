/*
 * Wraps two long parameters that give a pair of X positions, read through their scaled values, and
 * exposes both parameters for callers that need them.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public class TwoXValuesParameterSet
{
    private readonly ILongParameter _x1LongParameter;
    private readonly ILongParameter _x2LongParameter;

    public TwoXValuesParameterSet(ILongParameter x1Parameter, ILongParameter x2Parameter)
    {
        _x1LongParameter = x1Parameter ?? throw new ArgumentNullException(nameof(x1Parameter));
        _x2LongParameter = x2Parameter ?? throw new ArgumentNullException(nameof(x2Parameter));
    }

    /// <summary>
    /// Unlike TwoPointParameterSet, these read ScaledValue and return double.
    /// </summary>
    public double X1 => _x1LongParameter.ScaledValue;
    public double X2 => _x2LongParameter.ScaledValue;

    public IEnumerable<IDeviceParameter> GetParameters()
    {
        // Returned in x1, x2 order.
        return new List<IDeviceParameter> { _x1LongParameter, _x2LongParameter };
    }
}
