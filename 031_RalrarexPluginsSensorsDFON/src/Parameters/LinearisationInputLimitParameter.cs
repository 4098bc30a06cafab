/*
 * Supplies a numeric range for a calculated long parameter, taken from the input-current minimum
 * and maximum parameters. Construction hands CalcLimiterFunc to the wrapped parameter. That method
 * looks up both sources through this decorator and returns their scaled values as a
 * NumericLimiter.
 */
namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

public class LinearisationInputLimitParameter : CalculatedLongParameterDecoratorBase, ILimiterProvidingParameter
{
    public LinearisationInputLimitParameter(CalculatedLongParameter parameter)
        : base(parameter)
    {
        // The delegate is bound to this instance because the lookup goes through this decorator's
        // source parameters, not through the collection argument.
        parameter.CalcLimiterFunc = new Func<ICollection<IDeviceParameter>, INumericLimiter>(this.CalcLimiterFunc);
    }

    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
    {
        InputCurrentMinParameter minParameter = this.GetSourceParameter<InputCurrentMinParameter>();
        InputCurrentMaxParameter maxParameter = this.GetSourceParameter<InputCurrentMaxParameter>();

        // Each bound is Value times Factor. A minimum with Value 4 and Factor 1 and a maximum with
        // Value 20 and Factor 1 give the range 4 to 20.
        return new NumericLimiter(minParameter.Value * minParameter.Factor, maxParameter.Value * maxParameter.Factor);
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedLongParameterBuilder<LinearisationInputLimitParameter>()
            .WithVariableId(nameof(LinearisationInputLimitParameter))
            .WithSubIndex(0)
            .WithTitle(nameof(LinearisationInputLimitParameter));
    }
}
