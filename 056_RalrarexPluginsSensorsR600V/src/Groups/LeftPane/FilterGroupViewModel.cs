/*
 * Left-pane "Filter settings" group offered with any data acquisition document, monitoring or
 * parametrization. Its controls are built only for SOF firmware: distance selection and filter
 * mode as combo boxes, history length and cycles as text boxes, plus the filter constant when the
 * device model has that parameter.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Docs.Bases;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Output;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.J1939.Import.Dbc;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.LeftPane;

/// <summary>
/// The ViewModel for the "Filter settings" group.
/// </summary>
public class FilterGroupViewModel : DeviceGroupBaseViewModel<R600VDeviceModelBase>
{
    /// <inheritdoc />
    public FilterGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) { }

    /// <inheritdoc />
    public override string DisplayName => "Filter settings";

    /// <inheritdoc />
    public override int SortingIndex => 3;

    /// <inheritdoc />
    public override bool IsGroupAssociatedWith(IItemModelContainer? item, IDocViewModel doc) => doc is DataAcquisitionDocViewModelBase;

    /// <inheritdoc />
    protected override void InitializeDeviceGroupComponents()
    {
        // Any firmware type other than SOF leaves the group without components.
        if (DeviceModel.GetFirmwareVersion().FirmwareType == FirmwareType.SOF)
        {
            // Components are added in order: two combo boxes first, then text boxes for history
            // length and cycles.
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<OutputDistanceSelectionParameter>()));
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<OutputFilterModeParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<OutputFilterHistoryLengthParameter>()));
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<OutputFilterCyclesParameter>()));
            // The filter constant is optional in the device model; checking first avoids
            // requesting a parameter it lacks.
            if (DeviceModel.HasParameter<OutputFilterConstantParameter>())
            {
                AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<OutputFilterConstantParameter>()));
            }
        }
    }
}
