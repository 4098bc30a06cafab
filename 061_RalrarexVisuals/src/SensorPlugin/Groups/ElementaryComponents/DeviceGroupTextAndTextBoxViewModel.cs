/*
 * Adds a label and a tool tip in front of the value box that the base class builds for a numeric
 * or string parameter. Each constructor lets the base create the box first. It then sets the label
 * from either the parameter's title or a caller-given text, passed through BuildTitle, and takes
 * the tool tip from the parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

#region Usings

#endregion

public class DeviceGroupTextAndTextBoxViewModel : DeviceGroupTextBoxViewModel
{
    private string _descriptionToolTip;

    public DeviceGroupTextAndTextBoxViewModel(INumericParameter parameter) : base(parameter)
    {
        InitializeVariables(BuildTitle(parameter.Title), parameter);
    }

    public DeviceGroupTextAndTextBoxViewModel(string descriptionText, INumericParameter parameter) : base(parameter)
    {
        InitializeVariables(BuildTitle(descriptionText), parameter);
    }

    public DeviceGroupTextAndTextBoxViewModel(IStringParameter parameter) : base(parameter)
    {
        InitializeVariables(BuildTitle(parameter.Title), parameter);
    }

    public DeviceGroupTextAndTextBoxViewModel(string descriptionText, IStringParameter parameter) : base(parameter)
    {
        InitializeVariables(BuildTitle(descriptionText), parameter);
    }

    public string DescriptionToolTip
    {
        get => _descriptionToolTip;
        set => Set(ref _descriptionToolTip, value);
    }

    private void InitializeVariables(string descriptionText, INumericParameter parameter)
    {
        DescriptionText = descriptionText;
        DescriptionToolTip = parameter.TitleToolTip;
    }

    private void InitializeVariables(string descriptionText, IStringParameter parameter)
    {
        DescriptionText = descriptionText;
        DescriptionToolTip = parameter.TitleToolTip;
    }

    private string BuildTitle(string descriptionText)
    {
        // Appends a colon, so "Gain" becomes "Gain:". A text that IsNullOrEmpty reports as empty
        // gives an empty label with no lone colon.
        return descriptionText.IsNullOrEmpty() ? string.Empty : $"{descriptionText}:";
    }
}
