/*
 * Numeric box whose single-range validator, used when the parameter has no multi-limiter, takes
 * the parameter's Min and Max and requires integers when the base reports the parameter as
 * integer-only; all display and write logic comes from NumericBoxViewModelBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Visuals.SensorPlugin.UserControls.Validator;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    public class NumericBoxViewModel : NumericBoxViewModelBase
    {
        public NumericBoxViewModel(INumericParameter parameter)
            : base(parameter)
        {
        }

        protected override IInputValidator GetLimiterFromParameter()
        {
            return new NumericInputValidator(Parameter.Limiter.Min, Parameter.Limiter.Max, ParameterProvidesOnlyIntegers);
        }
    }
}
