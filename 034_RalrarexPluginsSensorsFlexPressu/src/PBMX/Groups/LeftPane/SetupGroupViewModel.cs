/*
 * Left-pane group that lets the user choose the pressure and temperature units, with one combo box
 * for each. Its sorting index of 0 places it before the product data group. Its parameter
 * collection and its components cover the same two parameters, which are also the ones
 * DocViewModelBase binds its chart Y-axis units to.
 */
using System.Collections.Generic;
using MoreLinq.Extensions;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Docs;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Groups.LeftPane;

public class SetupGroupViewModel : ShowWhenAllReadGroupViewModelBase<PbmxDeviceModel>
{
    public SetupGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => "Unit Setup";

    public override int SortingIndex => 0;

    /// <summary>
    /// Like the product data group, this matches any DocViewModelBase doc and ignores the item.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel? doc)
    {
        return doc is Docs.DocViewModelBase;
    }

    protected override void InitializeComponents()
    {
        AddGroupComponents();
    }

    protected override void SetupRelevantParameterCollection()
    {
        // Only the two unit parameters are collected, matching the two combo boxes below one for
        // one.
        var setupParameters = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<PressureUnitParameter>(),
            DeviceModel.GetParameter<TemperatureUnitParameter>()
        };

        _parameterCollection = new ParameterCollection(setupParameters);
    }

    /// <summary>
    /// The pressure unit combo box is added before the temperature unit combo box.
    /// </summary>
    private void AddGroupComponents()
    {
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(
            DeviceModel.GetParameter<PressureUnitParameter>()));

        AddComponent(new DeviceGroupTextAndComboBoxViewModel(
            DeviceModel.GetParameter<TemperatureUnitParameter>()));
    }
}
