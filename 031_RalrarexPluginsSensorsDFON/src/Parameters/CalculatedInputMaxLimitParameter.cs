/*
 * Gives a value range computed from two other parameters. The decorator installs its own limiter
 * function on the wrapped calculated parameter, and the builder declares the input-current minimum
 * and maximum parameters as the sources that function reads.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

/// <summary>
/// This parameter is used for the active input current maximum limit.
/// </summary>
public class CalculatedInputMaxLimitParameter : CalculatedLongParameterDecoratorBase, ILimiterProvidingParameter
{
    #region Constructors
    
    public CalculatedInputMaxLimitParameter(CalculatedLongParameter parameter)
        : base(parameter)
    {
        // The wrapped parameter's limiter is now computed from the sources rather than taken from
        // fixed limits.
        parameter.CalcLimiterFunc = CalcLimiterFunc;
    }

    #endregion

    #region Base Implementation

    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
    {
        var inputCurrentMinParameter = GetSourceParameter<InputCurrentMinParameter>();
        var inputCurrentMaxParameter = GetSourceParameter<InputCurrentMaxParameter>();
        // The lower bound is the minimum parameter's current scaled value and the upper bound is
        // the maximum parameter's own limiter ceiling. For example, a minimum set to 4 and a
        // ceiling of 20 give the range 4 to 20.
        return new NumericLimiter(inputCurrentMinParameter.ScaledValue, inputCurrentMaxParameter.Limiter.Max);
    }
    
    #endregion

    /// <summary>
    /// These two source declarations are the types that CalcLimiterFunc fetches.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new CalculatedLongParameterBuilder<CalculatedInputMaxLimitParameter>()
            .WithSourceParameter<InputCurrentMinParameter>()
            .WithSourceParameter<InputCurrentMaxParameter>();
}
