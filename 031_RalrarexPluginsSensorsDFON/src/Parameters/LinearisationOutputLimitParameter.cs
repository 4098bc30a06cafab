/*
 * Supplies a numeric range for a calculated long parameter, taken from the common library's analog
 * output-current minimum and maximum parameters. Construction hands CalcLimiterFunc to the wrapped
 * parameter. That method reads both sources from this decorator and returns their scaled values as
 * a NumericLimiter.
 */
namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

public class LinearisationOutputLimitParameter : CalculatedLongParameterDecoratorBase, ILimiterProvidingParameter
{
    public LinearisationOutputLimitParameter(CalculatedLongParameter parameter)
        : base(parameter)
    {
        // The delegate is bound to this instance, since the lookup goes through this decorator's
        // source parameters rather than through the collection argument.
        parameter.CalcLimiterFunc = new Func<ICollection<IDeviceParameter>, INumericLimiter>(this.CalcLimiterFunc);
    }

    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
    {
        OutputCurrentMinParameter minParameter = this.GetSourceParameter<OutputCurrentMinParameter>();
        OutputCurrentMaxParameter maxParameter = this.GetSourceParameter<OutputCurrentMaxParameter>();

        // Each bound is Value times Factor. For example, Value 4 with Factor 1 gives a lower bound
        // of 4, and Value 20 with Factor 1 gives an upper bound of 20.
        return new NumericLimiter(minParameter.Value * minParameter.Factor, maxParameter.Value * maxParameter.Factor);
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedLongParameterBuilder<LinearisationOutputLimitParameter>()
            .WithVariableId(nameof(LinearisationOutputLimitParameter))
            .WithSubIndex(0)
            .WithTitle(nameof(LinearisationOutputLimitParameter));
    }
}
