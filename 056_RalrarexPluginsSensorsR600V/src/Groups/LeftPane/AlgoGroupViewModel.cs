/*
 * Builds the left-pane "Algorithm settings" group for R600V devices, shown only beside data
 * acquisition documents. InitializeDeviceGroupComponents asks the device model which algorithm
 * parameters it has and adds one editor per parameter. The editors go into up to three sections:
 * general settings, distance range and filter mode. Which editors appear therefore depends on the
 * parameters the current device model reports.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Docs.Bases;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.LeftPane;

public class AlgoGroupViewModel : DeviceGroupBaseViewModel<R600VDeviceModelBase>
{
    public AlgoGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    public override string DisplayName => "Algorithm settings";

    /// <summary>
    /// Index 2 among the R600V left-pane groups; the output settings group uses 1 and both FFT
    /// groups use 4.
    /// </summary>
    public override int SortingIndex => 2;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
    {
        // We must show this group only for Data Acquisition Documents
        return doc is DataAcquisitionDocViewModelBase;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // The section starts without a title and is named only when at least one of the five
        // general parameters below is present, so a device with none of them leaves an untitled,
        // empty section.
        var subSection = AddSection(new DeviceGroupSectionViewModel(null));

        if (DeviceModel.HasParameter<SensitivityParameter>())
        {
            // A sensitivity parameter that has a set of states is edited by picking from a combo
            // box; otherwise the value is typed into a text box.
            if (DeviceModel.GetParameter<SensitivityParameter>().HasStates())
            {
                subSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<SensitivityParameter>()));
            }
            else
            {
                subSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<SensitivityParameter>()));
            }

            // Every present general parameter sets this same title, so setting it more than once
            // changes nothing and the order of these checks does not affect it.
            subSection.DisplayName = "General settings";
        }

        if (DeviceModel.HasParameter<DetectionModeParameter>())
        {
            subSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DetectionModeParameter>()));
            subSection.DisplayName = "General settings";
        }

        if (DeviceModel.HasParameter<MeasurementModeParameter>())
        {
            subSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<MeasurementModeParameter>()));
            subSection.DisplayName = "General settings";
        }

        if (DeviceModel.HasParameter<SensitivityCropParameter>())
        {
            subSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<SensitivityCropParameter>()));
            subSection.DisplayName = "General settings";
        }

        if (DeviceModel.HasParameter<SensitivityGroundParameter>())
        {
            subSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<SensitivityGroundParameter>()));
            subSection.DisplayName = "General settings";
        }

        var anotherSubSection = AddSection(new DeviceGroupSectionViewModel("Distance range"));

        // Minimum and maximum distance are added without a HasParameter check, unlike the other
        // parameters in this group.
        anotherSubSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<MinDistanceParameter>()));
        anotherSubSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<MaxDistanceParameter>()));

        // The filter mode section is created only when both the canopy and the ground filter
        // parameters exist; if just one of them exists, neither is shown.
        if (DeviceModel.HasParameter<FilterModeCanopyParameter>() && DeviceModel.HasParameter<FilterModeGroundParameter>())
        {
            var thirdSubSection = AddSection(new DeviceGroupSectionViewModel("Filter mode"));

            thirdSubSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(
                DeviceModel.GetParameter<FilterModeCanopyParameter>()));
            thirdSubSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(
                DeviceModel.GetParameter<FilterModeGroundParameter>()));
        }
    }
}
