/*
 * Builds the "Measurement" group shown on the alternative pane at sorting index 1, for sensors
 * whose device model is a FlexTop2203DeviceModel. IsGroupAssociatedWith picks the documents and
 * sensors the group applies to. InitializeComponents adds read-only value displays whose
 * visibility follows the state of the InputSignalParameter, plus an output current display and a
 * toggle for the measurement service that carry no condition. SetupRelevantParameterCollection
 * fills the inherited _parameterCollection with a fixed list of parameters.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Groups;

public class MeasurementGroup2203ViewModel : ShowWhenAllReadGroupViewModelBase<FlexTop2203DeviceModel>
{
    public MeasurementGroup2203ViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    #region ViewModelBase implementation

    public override string DisplayName => "Measurement";
    public override int SortingIndex => 1;
    public override bool IsOnAlternativePane => true;

    #endregion

    #region DeviceGroupViewModelBase overrides

    /// <summary>
    /// Both checks must hold: the document must derive from Docs.DocViewModelBase, and the model
    /// the manager resolves for the item's sensor must be a FlexTop2203DeviceModel.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        => doc is Docs.DocViewModelBase && DeviceModelManager.GetDeviceModelFor(item.ItemModel as Common.Devices.ISensor) is FlexTop2203DeviceModel;

    public override void RestrictDeviceAccess(bool isRestricted)
    {
    }

    protected override void InitializeComponents()
    {
        // Both conditions watch the same InputSignalParameter, one for the ThermoCouple state and
        // one for the MilliVolt state, so each component below is tied to one input mode.
        StateVisibilityCondition thermoCoupleCondition = new(DeviceModel.GetParameter<InputSignalParameter>(), InputSignalParameter.States.ThermoCouple);
        StateVisibilityCondition millivoltCondition = new(DeviceModel.GetParameter<InputSignalParameter>(), InputSignalParameter.States.MilliVolt);

        SensorOffsetCalculatedParameter sensorOffsetParameter = DeviceModel.GetParameter<SensorOffsetCalculatedParameter>();

        // The measured value and the sensor offset share the thermocouple condition, so they are
        // tied to the same input mode.
        AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(DeviceModel.GetSignal<MeasurementValueSignal>())).AddVisibilityCondition(thermoCoupleCondition);
        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(sensorOffsetParameter)).AddVisibilityCondition(thermoCoupleCondition);

        // The voltage value is the only component tied to the millivolt condition.
        AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(DeviceModel.GetSignal<VoltageMeasurementValueSignal>())).AddVisibilityCondition(millivoltCondition);

        // No visibility condition is attached, so the output current display does not depend on
        // the input signal state.
        AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(DeviceModel.GetSignal<OutputCurrentMeasurementValueSignal>()));

        // The adapter wraps the model's DeviceMeasurementService so that a toggle switch can drive
        // it.
        AddComponent(new DeviceGroupTextAndToggleSwitchViewModel("Measurement",
            new MeasurementServiceToggleSwitchAdapter(DeviceModel.GetService<DeviceMeasurementService>())));
    }

    protected override void SetupRelevantParameterCollection()
    {
        // The qualified types come from DeviceModels.Parameters, which this file does not import.
        // The unqualified ones resolve through the FlexTop2203 parameter namespace. The list also
        // holds parameters with no component in this group, such as the sensor type, the user
        // range limits and the cold junction compensation.
        _parameterCollection = new ParameterCollection(new IDeviceParameter[]
        {
            DeviceModel.GetParameter<InputSignalParameter>(),
            DeviceModel.GetParameter<SensorTypeParameter>(),
            DeviceModel.GetParameter<UserLrvParameter>(),
            DeviceModel.GetParameter<UserUrvParameter>(),
            DeviceModel.GetParameter<DeviceModels.Parameters.CableResistanceParameter>(),
            DeviceModel.GetParameter<InputSignalParameter>(),
            DeviceModel.GetParameter<ColdJunctionCompensationParameter>(),
            DeviceModel.GetParameter<SensorOffsetCalculatedParameter>(),
            DeviceModel.GetParameter<UserLowerCurrentLimitCalculatedParameter>(),
            DeviceModel.GetParameter<UserUpperCurrentLimitCalculatedParameter>(),
            DeviceModel.GetParameter<DeviceModels.Parameters.DampingCalculatedParameter>(),
            DeviceModel.GetParameter<DeviceModels.Parameters.AlarmValueParameter>(),
            DeviceModel.GetParameter<DeviceModels.Parameters.ScaleCalculatedParameter>(),
        });
    }

    #endregion
}
