/*
 * Edit box view model for a string parameter. Input is limited to the parameter's maximum length,
 * and confirmed text is written to the parameter as is.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public class StringBoxViewModel : ValueBoxViewModelBase<IStringParameter>
{
    public StringBoxViewModel(IStringParameter parameter) : base(parameter)
    {
        InputValidator = new StringMaxLengthInputValidator(parameter.GetMaxLength());
        UpdateDisplayedValue();
    }


    public override void UpdateDisplayedValue()
    {
        var displayedText = GetText();
        var paramValue = Parameter.Value;

        // The first fill shows the value without highlighting. Later refreshes rewrite the text,
        // with a border highlight, only when it differs from the parameter value.
        if (displayedText == null)
        {
            SetText(paramValue);
        }
        else if (!displayedText.Equals(paramValue))
        {
            SetText(paramValue, true);
        }
    }

    protected override void WriteParameterValue()
    {
        Parameter.Value = GetText();
    }
}
