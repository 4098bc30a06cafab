/*
 * Builds the left-pane group that shows the device's software release, identification and serial
 * number as read-only rows inside one section titled Identification. The base class receives the
 * device model manager and exposes DeviceModel. InitializeComponents and
 * SetupRelevantParameterCollection both fetch the same three parameters from DeviceModel by type.
 * The first method turns them into display rows, and the second stores them in the inherited
 * _parameterCollection field.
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

public class IdentificationGroupViewModel : ShowWhenAllReadGroupViewModelBase<PbsnDeviceModel>
{
    public IdentificationGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.SensorInfo;

    /// <summary>
    /// Index 0 is also returned by the unit setup group, and nothing in this class decides which of
    /// the two comes first.
    /// </summary>
    public override int SortingIndex => 0;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Any document that derives from the plugin's Docs.DocViewModelBase matches, and the item
        // argument is never consulted.
        return doc is Docs.DocViewModelBase;
    }

    protected override void InitializeComponents()
    {
        DeviceGroupSectionViewModel identificationSection = AddSection(new DeviceGroupSectionViewModel("Identification"));

        // The software release is a string parameter and the serial number a long one, which is
        // why they get the string and numeric row types respectively.
        identificationSection.AddComponent(
            new DeviceGroupTextAndTextBlockParameterStringViewModel(
                DeviceModel.GetParameter<SoftwareReleaseParameter>()));
        identificationSection.AddComponent(
            new DeviceGroupTextAndTextBlockParameterStringViewModel(
                DeviceModel.GetParameter<IdentificationParameter>()));
        identificationSection.AddComponent(
            new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                DeviceModel.GetParameter<SerialNumberParameter>()));
    }

    protected override void SetupRelevantParameterCollection()
    {
        // The list holds exactly the parameters displayed above, so a row added or removed there
        // needs the same change here.
        List<IDeviceParameter> parameters = new()
        {
            DeviceModel.GetParameter<SoftwareReleaseParameter>(),
            DeviceModel.GetParameter<IdentificationParameter>(),
            DeviceModel.GetParameter<SerialNumberParameter>()
        };
        _parameterCollection = new ParameterCollection(parameters);
    }
}
