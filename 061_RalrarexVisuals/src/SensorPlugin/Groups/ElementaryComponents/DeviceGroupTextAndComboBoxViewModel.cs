using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

/// <summary>
/// Adds a label and tooltip to the combo box component: the parameter's title, or a given label.
/// </summary>
public class DeviceGroupTextAndComboBoxViewModel : DeviceGroupComboBoxViewModel
{
    private string _descriptionToolTip;

    public DeviceGroupTextAndComboBoxViewModel(IParameterWithDeviceStates parameter)
        : this(parameter.Title, parameter)
    {
    }

    public DeviceGroupTextAndComboBoxViewModel(string descriptionText, IParameterWithDeviceStates parameter)
        : base(parameter)
    {
        DescriptionText = descriptionText + ":";
        DescriptionToolTip = parameter.TitleToolTip;
    }

    /// <summary>
    /// A labelled combo box of the given states that stands for no parameter.
    /// </summary>
    public DeviceGroupTextAndComboBoxViewModel(string descriptionText, IEnumerable<IStateItem> states, IStateItem selectedItem)
        : base(states, selectedItem)
    {
        DescriptionText = descriptionText + ":";
    }

    public string DescriptionToolTip
    {
        get => _descriptionToolTip;
        set => Set(ref _descriptionToolTip, value);
    }
}
