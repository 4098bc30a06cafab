/*
 * Builds the group for the over pressure detection mode, shown as one radio-box row bound to the
 * calculated mode parameter. The constructor registers the group with the help-tip allocator under
 * the over pressure detection help id. The title is a literal string, not a GroupTitles entry. The
 * single parameter that is displayed is also the only one stored in the inherited
 * _parameterCollection.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.Help;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Docs;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Groups.LeftPane;

public class OverPressureDetectionModeGroupViewModel : ShowWhenAllReadGroupViewModelBase<PbsnDeviceModel>
{
    public override string DisplayName => "Over Pressure Detection Mode";

    public OverPressureDetectionModeGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) :
        base(deviceModelManager)
    {
        helpTipServiceAllocator.Assign(this, HelpIds.OverPressureDetectionMode);
    }

    /// <summary>
    /// Index 3 places this group after the left-pane groups in this document, which return 0 and 1.
    /// </summary>
    public override int SortingIndex => 3;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is Docs.DocViewModelBase;
    }

    protected override void InitializeComponents()
    {
        AddComponent(
            new DeviceGroupRadioBoxViewModel(DeviceModel.GetParameter<CalculatedOverPressureDetectionModeParameter>()));
    }

    protected override void SetupRelevantParameterCollection()
    {
        // This one-element list matches the single row added in InitializeComponents.
        List<IDeviceParameter> parameters = new()
        {
            DeviceModel.GetParameter<CalculatedOverPressureDetectionModeParameter>()
        };

        _parameterCollection = new ParameterCollection(parameters);
    }
}
