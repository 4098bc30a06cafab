/*
 * Defines the input-settings group for DFON devices, shown on both the monitoring and the
 * parametrization display-configuration documents. InitializeComponents builds editor rows for
 * minimum input current, maximum input current and output damping.
 * SetupRelevantParameterCollection separately registers the same three parameters as the group's
 * relevant parameter collection in the inherited _parameterCollection field. The two lists are
 * written independently, so a new editor row must also be added to
 * SetupRelevantParameterCollection if it is to be part of that collection.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Plugins.Sensors.DFON.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.DFON.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.DFON.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.DFON.Groups.LeftPane;

public class InputGroupViewModel : ShowWhenAllReadGroupViewModelBase<DfonDeviceModelBase>
{
    public InputGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.InputSettings;

    public override int SortingIndex => 2;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is DisplayConfigurationMonitoringDocViewModel or DisplayConfigurationParametrizationDocViewModel;
    }

    protected override void InitializeComponents()
    {
        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IInputCurrentMinParameter>()));
        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IInputCurrentMaxParameter>()));
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutputDampingParameter>()));
    }

    /// <summary>
    /// Lists the parameters this group depends on, in the same order as the editor rows; here it
    /// matches InitializeComponents exactly.
    /// </summary>
    protected override void SetupRelevantParameterCollection()
    {
        List<IDeviceParameter> list = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<IInputCurrentMinParameter>(),
            DeviceModel.GetParameter<IInputCurrentMaxParameter>(),
            DeviceModel.GetParameter<IOutputDampingParameter>()
        };
        _parameterCollection = new ParameterCollection(list);
    }
}
