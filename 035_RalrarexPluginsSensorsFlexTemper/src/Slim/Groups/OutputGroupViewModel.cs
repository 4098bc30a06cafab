/*
 * Defines the output settings group shown beside the device-page docs for models other than the
 * 2203. It lays out two sections of editors bound to device parameters. The first holds the
 * output-current limits and damping for readings outside the measuring range, and the second holds
 * scale and alarm value for sensor breakdown. A separate parameter collection names the parameters
 * the group tracks.
 */
using Ralrarex.Common.PluginInterfaces;
using System.Collections.Generic;

using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Groups;

public class OutputGroupViewModel : ShowWhenAllReadGroupViewModelBase<FlexTopExcept2203DeviceModelBase> {

    public OutputGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) {
    }

    public override string DisplayName => GroupTitles.OutputSettings;

    public override int SortingIndex => 3;

    /// <summary>
    /// Both conditions must hold: the doc derives from DocViewModelBase, and the item model, cast
    /// to ISensor, resolves to a FlexTopExcept2203DeviceModelBase. An item model that is not an
    /// ISensor is passed on as null.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) {
        return doc is Docs.DocViewModelBase && DeviceModelManager.GetDeviceModelFor(item.ItemModel as Common.Devices.ISensor) is FlexTopExcept2203DeviceModelBase;
    }

    /// <summary>
    /// The scale entry uses a combo box, and every other entry uses a text box.
    /// </summary>
    protected override void InitializeComponents() {
        var outsideMeasuringRangeSection = AddSection(new DeviceGroupSectionViewModel("Outside measuring range"));

        outsideMeasuringRangeSection
            .AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<OutputCurrentLowerLimitCalculatedParameter>()));

        outsideMeasuringRangeSection
            .AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<OutputCurrentUpperLimitCalculatedParameter>()));

        outsideMeasuringRangeSection
            .AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<DampingCalculatedParameter>()));

        var systemResponseSection = AddSection(new DeviceGroupSectionViewModel("Current at sensor breakdown"));

        systemResponseSection
            .AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ScaleCalculatedParameter>()));

        systemResponseSection
            .AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AlarmValueParameter>()));
    }

    /// <summary>
    /// Holds the two current limits, damping and the alarm value; the scale parameter shown in the
    /// sensor breakdown section is not among them.
    /// </summary>
    protected override void SetupRelevantParameterCollection() {
        var parameters = new List<IDeviceParameter>() {
            DeviceModel.GetParameter<OutputCurrentLowerLimitCalculatedParameter>(),
            DeviceModel.GetParameter<OutputCurrentUpperLimitCalculatedParameter>(),
            DeviceModel.GetParameter<DampingCalculatedParameter>(),
            DeviceModel.GetParameter<AlarmValueParameter>()
        };

        _parameterCollection = new Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection.ParameterCollection(parameters);
    }
}
