using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.SensorPlugin.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

/// <summary>
/// A labelled combo box of a parameter's states that offers each state only while its visibility
/// condition is met (<see cref="ComboBoxParameterAndVisibilityStatesViewModel"/>).
/// </summary>
public class DeviceGroupTextAndComboBoxWithVisibilityStatesViewModel : DeviceGroupComboBoxViewModel
{
    public DeviceGroupTextAndComboBoxWithVisibilityStatesViewModel(IParameterWithDeviceStates parameter,
        List<DeviceStateWithVisibilityCondition> statesWithVisibilityConditions)
        : base(parameter, new ComboBoxParameterAndVisibilityStatesViewModel(parameter, statesWithVisibilityConditions))
    {
        DescriptionText = parameter.Title + ":";
        DescriptionToolTip = parameter.TitleToolTip;
    }

    public string DescriptionToolTip { get; }
}
