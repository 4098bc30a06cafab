/*
 * Builds the read-only factory sensor-adjustment group for sensor-adjustment docs. It shows the
 * factory unit as a state text block, and the nominal process value, nominal sensitivity and
 * transducer offset as numeric text blocks. It mirrors the customer group but has no inputs, no
 * reset button and no help-tip allocator. After the components exist, the factory unit parameter
 * is observed, and its actual unit is pushed onto the nominal process value block now and on every
 * change.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Factory;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Groups.LeftPane.SensorAdjustment;

public class FactorySensorAdjustmentGroupViewModel : DeviceGroupBaseViewModel<SELTETORDeviceModelBase>
{
    private DeviceGroupTextAndTextBlockParameterNumericViewModel _nominalProcessValueVm;
    private IFsProcessValueUnitParameter _processValueUnitParameter;

    public FactorySensorAdjustmentGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        // Do nothing
    }

    public override string DisplayName => GroupTitles.FactorySensorAdjustment;
    /// <summary>
    /// 0 here against 1 for the customer adjustment group; both groups attach to the same doc type.
    /// </summary>
    public override int SortingIndex => 0;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is SensorAdjustmentDocViewModelBase;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        AddComponent(new DeviceGroupTextAndTextBlockParameterStateViewModel(
            DeviceModel.GetParameter<IFsProcessValueUnitParameter>()));

        _nominalProcessValueVm = AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(
            DeviceModel.GetParameter<IFsNominalProcessValueParameter>()));

        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(
            DeviceModel.GetParameter<IFsNominalSensitivityParameter>()));

        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(
            DeviceModel.GetParameter<IFsTransducerOffsetParameter>()));

        // Subscribing after the block is created means the handler never sees a null
        // _nominalProcessValueVm.
        _processValueUnitParameter = AddToObservedParameters<IFsProcessValueUnitParameter>(
            DeviceModel.GetParameter<IFsProcessValueUnitParameter>(),
            ProcessValueUnitParameter_ValueChanged);

        UpdateUnitOnProcessValueVms(_processValueUnitParameter.ActualUnit);
    }

    private void UpdateUnitOnProcessValueVms(Unit unit)
    {
        // Only the nominal process value carries the unit; the sensitivity and offset blocks are
        // left unchanged.
        _nominalProcessValueVm.Unit = unit;
    }

    private void ProcessValueUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateUnitOnProcessValueVms(_processValueUnitParameter.ActualUnit);
    }
}
