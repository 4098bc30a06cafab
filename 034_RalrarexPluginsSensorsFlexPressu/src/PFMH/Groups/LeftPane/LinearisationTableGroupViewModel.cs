/*
 * Builds the linearisation-table group for the PFMH device model. It appears only beside the
 * linearisation-table document. It lists the table-enable and table-length parameters as relevant
 * and adds a point-count field to the base settings section. That field is tied to the enable
 * parameter.
 */
using Ralrarex.Common.SensorPlugin.Attributes;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Docs;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.LinearisationTable;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Groups.LeftPane;

/// <summary>
/// The attribute names both the device model and the document type that this group serves.
/// </summary>
[DeviceGroupViewModel(typeof(PfmhDeviceModel), typeof(LinearisationTableDocViewModel))]
public class LinearisationTableGroupViewModel : LinearisationTableGroupViewModelBase<PfmhDeviceModel>
{
    public LinearisationTableGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) { }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is LinearisationTableDocViewModel;

    protected override void SetupRelevantParameterCollection()
    {
        // These are the same two parameters that the settings section below reads.
        var relevantParameters = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<ILinearizationTableEnableParameter>(),
            DeviceModel.GetParameter<LinearisationTableLengthParameter>()
        };

        _parameterCollection = new ParameterCollection(relevantParameters);
    }

    protected override void InitializeComponents()
    {
        // The base teardown runs before AddSettingsSection, so the section is built after any
        // previous containers and components have been disposed.
        DisposeDeviceGroupContainersAndComponents();
        AddSettingsSection();
    }

    protected override void AddSettingsSection()
    {
        // The base content is added first, so the point-count field comes after it.
        base.AddSettingsSection();
        // The condition is tied to the enable parameter with the value true, so the point-count
        // field depends on the table being enabled.
        var visibilityCondition = new BoolVisibilityCondition(DeviceModel.GetParameter<ILinearizationTableEnableParameter>(), true);
        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel("Number of points", DeviceModel.GetParameter<LinearisationTableLengthParameter>())).AddVisibilityCondition(visibilityCondition);
        
    }
}
