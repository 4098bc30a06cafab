/*
 * Defines the output-settings group for DFON devices: rows for output current minimum and maximum,
 * maximum display decimals, output display mode and output unit, followed by an "Edit custom unit"
 * button. Two value-change subscriptions control visibility. The data display mode decides whether
 * the whole group is shown, only in the DisplayConversion state. The output unit decides whether
 * the button is shown, only when it is Custom. Pressing the button gathers the five custom unit
 * range parameters into a new collection stored on the device model and opens a dialog that edits
 * it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Plugins.Sensors.DFON.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.DFON.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.DFON.Parameters;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.UserControls.Flex;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.DFON.Groups.LeftPane;

public class OutputGroupViewModel : ShowWhenAllReadGroupViewModelBase<DfonDeviceModelBase>
{
    /// <summary>
    /// Unit parameter whose state flag is cast to Common.Utils.Unit; it feeds both the unit combo
    /// box row and the button visibility check.
    /// </summary>
    private IDisplayOutputUnitParameter _controlValueParameter;
    private DeviceGroupButtonViewModel _customEditButtonVm;
    /// <summary>
    /// Kept as a field so Dispose can unsubscribe the handler that InitializeComponents registers.
    /// </summary>
    private DataDisplayModeParameter _displayModeParameter;
    private readonly IWindowManager _windowManager;

    public OutputGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager) : base(
        deviceModelManager)
    {
        _windowManager = windowManager;
    }

    public override string DisplayName => GroupTitles.OutputSettings;

    public override int SortingIndex => 3;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is DisplayConfigurationMonitoringDocViewModel or DisplayConfigurationParametrizationDocViewModel;
    }

    /// <summary>
    /// The null-conditional covers disposal before InitializeComponents has assigned the display
    /// mode parameter.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        _displayModeParameter?.UnsubscribeValueChanged(DisplayModeParameterOnValueChanged);
    }

    protected override void InitializeComponents()
    {
        _displayModeParameter = DeviceModel.GetParameter<DataDisplayModeParameter>();
        _displayModeParameter.SubscribeValueChanged(DisplayModeParameterOnValueChanged);
        // The button is created and hidden before CheckDisplayUnit runs, so the null guard there
        // passes and the first check sets the button's visibility from the current unit.
        _customEditButtonVm = new DeviceGroupButtonViewModel("Edit custom unit", CustomEditButtonPressed);
        _customEditButtonVm.IsVisible = false;
        _controlValueParameter = DeviceModel.GetParameter<IDisplayOutputUnitParameter>();
        CheckDisplayUnit();
        // Subscribing after the first check means only later unit changes re-run CheckDisplayUnit,
        // through OnValueChanged.
        _controlValueParameter.SubscribeValueChanged(OnValueChanged);
        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputCurrentMinParameter>()));
        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputCurrentMaxParameter>()));
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayMaxDecimalsParameter>()));
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IOutputDisplayModeParameter>()));
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(_controlValueParameter));
        AddComponent(_customEditButtonVm);
        // Sets the group's own IsVisible from the current display mode once all rows exist; later
        // mode changes reach it through DisplayModeParameterOnValueChanged.
        SetVisibleState();
    }

    protected override void SetupRelevantParameterCollection()
    {
        List<IDeviceParameter> list = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<IOutputCurrentMinParameter>(),
            DeviceModel.GetParameter<IOutputCurrentMaxParameter>(),
            DeviceModel.GetParameter<IDisplayMaxDecimalsParameter>(),
            DeviceModel.GetParameter<IOutputDisplayModeParameter>(),
            DeviceModel.GetParameter<IDisplayOutputUnitParameter>()
        };
        _parameterCollection = new ParameterCollection(list);
    }

    private void DisplayModeParameterOnValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        SetVisibleState();
    }

    private void SetVisibleState()
    {
        // Example: a state flag equal to DisplayConversion shows the group; any other state hides
        // the whole group, its rows and its button.
        IsVisible = (DataDisplayModeParameter.States)_displayModeParameter.ActualStateFlag ==
                    DataDisplayModeParameter.States.DisplayConversion;
    }

    /// <summary>
    /// Shows the edit button only when the selected unit is Unit.Custom, the custom-unit case.
    /// </summary>
    private void CheckDisplayUnit()
    {
        // Returns without change while the button has not been created.
        if (_customEditButtonVm == null) return;
        _customEditButtonVm.IsVisible = (Common.Utils.Unit)_controlValueParameter.ActualStateFlag ==
                                        Common.Utils.Unit.Custom;
    }

    /// <summary>
    /// Each press builds a fresh collection of the five custom unit range parameters and replaces
    /// DeviceModel.CustomUnitCollection, so the dialog content and the device model hold the same
    /// collection instance.
    /// </summary>
    private Task CustomEditButtonPressed()
    {
        List<IDeviceParameter> line = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<CustomUnitRange1Parameter>(),
            DeviceModel.GetParameter<CustomUnitRange2Parameter>(),
            DeviceModel.GetParameter<CustomUnitRange3Parameter>(),
            DeviceModel.GetParameter<CustomUnitRange4Parameter>(),
            DeviceModel.GetParameter<CustomUnitRange5Parameter>()
        };
        DeviceModel.CustomUnitCollection = new ParameterCollection(line);
        CustomUnitCreatorViewModel content = new CustomUnitCreatorViewModel(DeviceModel.CustomUnitCollection);
        DialogViewModel vm =
            new DialogViewModel("Edit custom unit", content, DialogSize.Small, DefaultButtons.None);
        // The task from ShowDialogAsync becomes the button handler's result.
        return _windowManager.ShowDialogAsync(vm);
    }

    private void OnValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        CheckDisplayUnit();
    }
}
