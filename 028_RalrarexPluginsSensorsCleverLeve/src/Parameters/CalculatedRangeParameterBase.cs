using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// A long device value shown as a float: the value is the dependent parameter's scaled value and
/// an edited value is written to it. A derived parameter that hooks <see cref="CalcLimiterFunc"/>
/// into its parameter is bounded by its minimum and maximum parameters: by the value of the other
/// one, and, where the bound is the edited parameter itself, by that parameter's own limit.
/// </summary>
public abstract class CalculatedRangeParameterBase : CalculatedFloatParameterDecoratorBase
{
    protected CalculatedRangeParameterBase(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcScaledValueFunc = _ => GetDependentParameter().ScaledValue;
        parameter.WriteScaledValueAction = (_, value) => GetDependentParameter().ScaledValue = value;
    }

    public abstract ILongParameter GetDependentParameter();

    public virtual ILongParameter GetMinParameter() => null;

    public virtual ILongParameter GetMaxParameter() => null;

    protected INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> sources)
    {
        var dependent = GetDependentParameter();
        var minParameter = GetMinParameter();
        var maxParameter = GetMaxParameter();
        var min = ReferenceEquals(minParameter, dependent) ? dependent.Limiter.Min : minParameter.ScaledValue;
        var max = ReferenceEquals(maxParameter, dependent) ? dependent.Limiter.Max : maxParameter.ScaledValue;
        return new NumericLimiter(min, max);
    }
}
