/*
 * Shows a single combo box for the calculated output mode of CleverLevelFlexDeviceModelLxFSBase
 * devices on input/output documents. The input settings group reads the same parameter for its
 * visibility, so changing the mode here shows or hides that group. SortingIndex is 0, against 1
 * for the input settings group.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.CleverLevel.Base;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.Flex.LxFS;

public class OutputModeGroupViewModel : ShowWhenAllReadGroupViewModelBase<CleverLevelDeviceModelBase>
{
    public OutputModeGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.OutputMode;
    public override int SortingIndex => 0;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Accepts any IFlexSensor, while the input settings group requires a FlexComSensor. Both
        // groups then require an LxFSBase device model and an InputOutputDocViewModelBase
        // document.
        if (item.ItemModel is not Common.Flex.Devices.IFlexSensor sensor) return false;
        if (!(DeviceModelManager.GetDeviceModelFor(sensor) is CleverLevelFlexDeviceModelLxFSBase)) return false;

        return doc is InputOutputDocViewModelBase;
    }

    protected override void InitializeComponents()
    {
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<CalculatedOutputModeParameter>()));
    }

    protected override void SetupRelevantParameterCollection()
    {
        // The output mode parameter is the only relevant parameter for this group.
        var parameters = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<CalculatedOutputModeParameter>(),
        };

        _parameterCollection = new ParameterCollection(parameters);
    }
}
