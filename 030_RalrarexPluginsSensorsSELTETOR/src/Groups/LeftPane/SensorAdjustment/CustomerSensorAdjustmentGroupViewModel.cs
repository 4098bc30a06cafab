/*
 * Builds the editable customer sensor-adjustment group for sensor-adjustment docs. It offers a
 * unit combo box, text boxes for nominal process value, nominal sensitivity and transducer offset,
 * and a button that runs the factory-adjustments reset command. Components are created in display
 * order from the parameters and the command fetched from the device model. The process-value unit
 * parameter is then observed, and each change re-applies its actual unit to the nominal process
 * value box, so that field shows the unit chosen in the combo box.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
using Ralrarex.Plugins.Sensors.SELTETOR.Help;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Groups.LeftPane.SensorAdjustment;

public class CustomerSensorAdjustmentGroupViewModel : DeviceGroupBaseViewModel<SELTETORDeviceModelBase>
{
    /// <summary>
    /// Kept so the unit can be updated later; the other text boxes are added and not referenced
    /// again.
    /// </summary>
    private DeviceGroupTextAndTextBoxViewModel _nominalProcessValueVm;
    private ICsProcessValueUnitParameter _processValueUnitParameter;

    public CustomerSensorAdjustmentGroupViewModel(IDeviceModelManager deviceModelManager,
        IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager)
    {
        // Links this group to its help topic key, once per instance at construction.
        helpTipServiceAllocator.Assign(this, HelpIds.CustomerSensorAdjustment);
    }

    public override string DisplayName => GroupTitles.CustomerSensorAdjustment;

    public override int SortingIndex => 1;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is SensorAdjustmentDocViewModelBase;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(
            DeviceModel.GetParameter<ICsProcessValueUnitParameter>()));

        _nominalProcessValueVm = AddComponent(new DeviceGroupTextAndTextBoxViewModel(
            DeviceModel.GetParameter<ICsNominalProcessValueParameter>()));

        AddComponent(new DeviceGroupTextAndTextBoxViewModel(
            DeviceModel.GetParameter<ICsNominalSensitivityParameter>()));

        AddComponent(new DeviceGroupTextAndTextBoxViewModel(
            DeviceModel.GetParameter<ICsTransducerOffsetParameter>()));

        AddComponent(new DeviceGroupButtonViewModel("Set to factory settings",
            DeviceModel.GetCommand<IFactoryAdjustmentsResetCommand>()));

        // Observation starts only after the components exist, because the handler writes to
        // _nominalProcessValueVm.
        _processValueUnitParameter = AddToObservedParameters<ICsProcessValueUnitParameter>(
            DeviceModel.GetParameter<ICsProcessValueUnitParameter>(),
            ProcessValueUnitParameter_ValueChanged);

        // Applies the current unit now rather than waiting for a first change event.
        UpdateUnitOnProcessValueVms(_processValueUnitParameter.ActualUnit);
    }

    private void UpdateUnitOnProcessValueVms(Unit unit)
    {
        ((DeviceGroupTextBoxViewModel)_nominalProcessValueVm).Unit = unit;
    }

    private void ProcessValueUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateUnitOnProcessValueVms(_processValueUnitParameter.ActualUnit);
    }
}
