using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

/// <summary>
/// Shows, under a given label, the product of two numeric parameters' scaled values and a
/// factor (a value derived from both, such as a frequency from a speed and a resolution), again
/// whenever either changes. It shows that product with no unit.
/// </summary>
public class DeviceGroupTextAndTextBlockParameterNumericWithFactorViewModel : DeviceGroupTextAndTextBlockParameterNumericViewModel
{
    private readonly INumericParameter _otherParameter;
    private readonly double _factor;

    public DeviceGroupTextAndTextBlockParameterNumericWithFactorViewModel(string title, INumericParameter parameter, INumericParameter otherParameter, double factor)
        : base(parameter, title: title, autoApplyUnit: false)
    {
        _otherParameter = otherParameter;
        _factor = factor;
        Unit = Unit.None;
        _otherParameter.ValueChanged += OtherParameter_ValueChanged;
        UpdateDisplayedValues();
    }

    public override void UpdateDisplayedValues()
    {
        // The base constructor asks before the other parameter is assigned.
        if (_otherParameter == null)
        {
            return;
        }

        ParameterValueText = (TypedParameter.ScaledValue * _otherParameter.ScaledValue * _factor).ToNumberString(TypedParameter.NumberFormat);
    }

    public override void Dispose()
    {
        _otherParameter.ValueChanged -= OtherParameter_ValueChanged;
        base.Dispose();
    }

    private void OtherParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => UpdateDisplayedValues();
}
