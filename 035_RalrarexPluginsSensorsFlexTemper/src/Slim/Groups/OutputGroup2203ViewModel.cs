/*
 * Builds the output settings group at sorting index 3 for FlexTop2203DeviceModel sensors, titled
 * from the shared GroupTitles.OutputSettings. InitializeComponents creates two sections. The first
 * holds editable current limits and damping; the second holds a scale selection and an alarm
 * value. SetupRelevantParameterCollection lists those five parameters plus two table-length
 * parameters that no component in this group displays.
 */
using Ralrarex.Visuals.SensorPlugin.Groups;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Groups;

public class OutputGroup2203ViewModel : ShowWhenAllReadGroupViewModelBase<FlexTop2203DeviceModel>
{
    #region ViewModelBase implementation

    public OutputGroup2203ViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => Visuals.SensorPlugin.Groups.GroupTitles.OutputSettings;
    public override int SortingIndex => 3;

    #endregion

    #region DeviceGroupViewModelBase implementation

    /// <summary>
    /// This is the same association test as the 2203 measurement group: a DocViewModelBase document
    /// and a FlexTop2203DeviceModel.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        => doc is Docs.DocViewModelBase && DeviceModelManager.GetDeviceModelFor(item.ItemModel as Common.Devices.ISensor) is FlexTop2203DeviceModel;

    protected override void InitializeComponents()
    {
        // AddSection returns the section it was given, and components are then added to that
        // section rather than to the group directly.
        DeviceGroupSectionViewModel outsideSection = AddSection(new DeviceGroupSectionViewModel("Outside measuring range"));
        outsideSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<UserLowerCurrentLimitCalculatedParameter>()));
        outsideSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<UserUpperCurrentLimitCalculatedParameter>()));
        outsideSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<DampingCalculatedParameter>()));

        DeviceGroupSectionViewModel outputSection = AddSection(new DeviceGroupSectionViewModel("Current at sensor breakdown"));
        // Scale uses a combo box, while the other parameters in both sections use text boxes.
        outputSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ScaleCalculatedParameter>()));
        outputSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AlarmValueParameter>()));
    }

    protected override void SetupRelevantParameterCollection()
    {
        // TableLengthParameter and CJCTableLengthParameter are part of the collection even though
        // neither appears among the components above.
        List<IDeviceParameter> relevantParameterList = new()
        {
            DeviceModel.GetParameter<UserLowerCurrentLimitCalculatedParameter>(),
            DeviceModel.GetParameter<UserUpperCurrentLimitCalculatedParameter>(),
            DeviceModel.GetParameter<DampingCalculatedParameter>(),
            DeviceModel.GetParameter<AlarmValueParameter>(),
            DeviceModel.GetParameter<ScaleCalculatedParameter>(),
            DeviceModel.GetParameter<TableLengthParameter>(),
            DeviceModel.GetParameter<CJCTableLengthParameter>(),
        };

        _parameterCollection = new ParameterCollection(relevantParameterList);
    }

    #endregion
}
