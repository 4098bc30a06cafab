/*
 * Builds the display group: two labelled sections of editors for the attached-instrument and
 * display settings, shown only for the display configuration monitoring and parametrization
 * documents. InitializeComponents places each parameter in a combo-box or text-box editor.
 * SetupRelevantParameterCollection stores the same seven parameters, in the same order, in the
 * inherited _parameterCollection field. Both methods fetch parameters from DeviceModel by type, so
 * adding or removing a setting means editing both lists to keep the collection matching what is on
 * screen.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;
using Ralrarex.Plugins.Sensors.DFON.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.DFON.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.DFON.Docs.Monitoring.SubDocs;

namespace Ralrarex.Plugins.Sensors.DFON.Groups.LeftPane;

public class DisplayOptionsGroupViewModel : ShowWhenAllReadGroupViewModelBase<DfonDeviceModelBase>
{
    public DisplayOptionsGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.Display;

    /// <summary>
    /// The value is 1 here, while the measurement group on the other pane uses 0.
    /// </summary>
    public override int SortingIndex => 1;

    /// <summary>
    /// Matches by document type alone: the item argument is not consulted, and any other document
    /// type, including null, gives false.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is DisplayConfigurationMonitoringDocViewModel or DisplayConfigurationParametrizationDocViewModel;
    }

    protected override void InitializeComponents()
    {
        // The section is added first and the returned instance is then filled, so components land
        // in a section already registered with the group.
        DeviceGroupSectionViewModel attachedInstrumentSetupFieldset = AddSection(new DeviceGroupSectionViewModel("Attached instrument setup"));

        attachedInstrumentSetupFieldset.AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<AttachedInstrumentParameter>()));
        // The concrete DataDisplayModeParameter is also watched by
        // ViewModelWithDisplayOutputUnitBase, so editing it here makes measurement views refresh
        // their unit.
        attachedInstrumentSetupFieldset.AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<DataDisplayModeParameter>()));

        DeviceGroupSectionViewModel displayOptionsFieldset = AddSection(new DeviceGroupSectionViewModel("Display options"));

        displayOptionsFieldset.AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLayoutParameter>()));
        displayOptionsFieldset.AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IDisplayLanguageParameter>()));
        // The menu timeout gets a text box for free entry, where every other setting in this group
        // uses a combo box.
        displayOptionsFieldset.AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IDisplayMenuTimeoutParameter>()));
        displayOptionsFieldset.AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IBacklightColorParameter>()));
        displayOptionsFieldset.AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IBacklightIntensityParameter>()));
    }

    protected override void SetupRelevantParameterCollection()
    {
        // The target-typed new builds the declared type of _parameterCollection from this list.
        _parameterCollection = new(new List<IDeviceParameter>()
        {
            DeviceModel.GetParameter<AttachedInstrumentParameter>(),
            DeviceModel.GetParameter<DataDisplayModeParameter>(),
            DeviceModel.GetParameter<IDisplayLayoutParameter>(),
            DeviceModel.GetParameter<IDisplayLanguageParameter>(),
            DeviceModel.GetParameter<IDisplayMenuTimeoutParameter>(),
            DeviceModel.GetParameter<IBacklightColorParameter>(),
            DeviceModel.GetParameter<IBacklightIntensityParameter>(),
        });
    }
}
