/*
 * Builds the unit setup group, which is a single read-only row showing the current pressure unit
 * as a state. InitializeComponents delegates to AddGroupComponents.
 * SetupRelevantParameterCollection stores that same pressure unit parameter in the inherited
 * _parameterCollection.
 */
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

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Groups.LeftPane;

public class SetupGroupViewModel : ShowWhenAllReadGroupViewModelBase<PbsnDeviceModel>
{
    public override string DisplayName => GroupTitles.UnitSetup;

    public SetupGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    /// <summary>
    /// The identification group returns the same index 0.
    /// </summary>
    public override int SortingIndex => 0;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is Docs.DocViewModelBase;
    }

    protected override void InitializeComponents()
    {
        AddGroupComponents();
    }

    protected override void SetupRelevantParameterCollection()
    {
        List<IDeviceParameter> parameters = new()
        {
            DeviceModel.GetParameter<PressureUnitParameter>()
        };

        _parameterCollection = new ParameterCollection(parameters);
    }

    private void AddGroupComponents()
    {
        // The state row type fits PressureUnitParameter, whose value is one of the members of the
        // States enumeration declared in that class.
        AddComponent(
            new DeviceGroupTextAndTextBlockParameterStateViewModel(DeviceModel.GetParameter<PressureUnitParameter>()));
    }
}
