/*
 * Builds the "Measurement" group for any device model derived from
 * FlexTopExcept2203DeviceModelBase, with the same title, pane and sorting index as the 2203
 * variant. Here visibility is driven by the SensorTypeClassParameter rather than by an input
 * signal setting. RTD wiring states are OR-ed into one condition for the temperature value and
 * offset. Resistance and potentiometer wiring states are OR-ed into another condition for the ohm
 * value. The relevant parameter collection is every parameter the model exposes.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Groups;

public class MeasurementGroupViewModel : ShowWhenAllReadGroupViewModelBase<FlexTopExcept2203DeviceModelBase>
{
    public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    #region ViewModelBase implementation

    public override string DisplayName => "Measurement";
    public override int SortingIndex => 1;
    public override bool IsOnAlternativePane => true;

    #endregion

    #region DeviceGroupViewModelBase overrides

    /// <summary>
    /// The group applies only when the document derives from Docs.DocViewModelBase and the resolved
    /// device model is a FlexTopExcept2203DeviceModelBase or a subclass of it.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        => doc is Docs.DocViewModelBase && DeviceModelManager.GetDeviceModelFor(item.ItemModel as Common.Devices.ISensor) is FlexTopExcept2203DeviceModelBase;

    public override void RestrictDeviceAccess(bool isRestricted)
    {
    }

    protected override void InitializeComponents()
    {
        // All the state conditions below read the same SensorTypeClassParameter and differ only in
        // the state they compare against.
        StateVisibilityCondition rtd2WireCondition = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Rtd2Wire);
        StateVisibilityCondition rtd3WireCondition = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Rtd3Wire);
        StateVisibilityCondition rtd4WireCondition = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Rtd4Wire);

        // With the Or operator any one state is enough. For example, a sensor type of Rtd3Wire
        // makes rtd3WireCondition true and therefore rtdCondition true.
        CombinedVisibilityCondition rtdCondition = new(CombinedVisibilityCondition.Operator.Or, rtd2WireCondition, rtd3WireCondition, rtd4WireCondition);

        StateVisibilityCondition ohm2WireCondition = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Ohm2Wire);
        StateVisibilityCondition ohm3WireCondition = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Ohm3Wire);
        StateVisibilityCondition ohm4WireCondition = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Ohm4Wire);
        StateVisibilityCondition potmeter2WireCondition = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Potmeter2Wire);
        StateVisibilityCondition potmeter3WireCondition = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Potmeter3Wire);
        StateVisibilityCondition potmeter4WireCondition = new(DeviceModel.GetParameter<SensorTypeClassParameter>(), SensorTypeClassParameter.States.Potmeter4Wire);

        // This condition combines six states: resistance and potentiometer, each in 2-, 3- and
        // 4-wire form. Any one of them satisfies it.
        CombinedVisibilityCondition ohmCondition = new(CombinedVisibilityCondition.Operator.Or, ohm2WireCondition, ohm3WireCondition, ohm4WireCondition, potmeter2WireCondition, potmeter3WireCondition, potmeter4WireCondition);

        SensorOffsetCalculatedParameter sensorOffsetParameter = DeviceModel.GetParameter<SensorOffsetCalculatedParameter>();

        // The temperature value and the sensor offset are both bound to the RTD condition.
        AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(DeviceModel.GetSignal<MeasurementValueSignal>())).AddVisibilityCondition(rtdCondition);
        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(sensorOffsetParameter)).AddVisibilityCondition(rtdCondition);

        // Models derived from the base may lack the ohm signal, so its display is created only
        // when this model reports having it. Otherwise ohmCondition is built but attached to
        // nothing.
        if (DeviceModel.HasSignal<OhmMeasurementValueSignal>())
        {
            AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(DeviceModel.GetSignal<OhmMeasurementValueSignal>()))
                .AddVisibilityCondition(ohmCondition);
        }

        // The output current display has no condition, so it is added for every sensor type class.
        AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(DeviceModel.GetSignal<OutputCurrentMeasurementValueSignal>()));

        AddComponent(new DeviceGroupTextAndToggleSwitchViewModel("Measurement",
            new MeasurementServiceToggleSwitchAdapter(DeviceModel.GetService<DeviceMeasurementService>())));
    }

    protected override void SetupRelevantParameterCollection()
    {
        // No hand-picked list is used here; the collection takes everything GetAllParameters
        // returns for this model.
        _parameterCollection = new ParameterCollection(DeviceModel.GetAllParameters());
    }

    #endregion
}
