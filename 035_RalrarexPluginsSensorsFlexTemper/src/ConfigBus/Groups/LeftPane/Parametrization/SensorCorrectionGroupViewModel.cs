/*
 * Builds a "Sensor correction" group for the monitoring and parametrization views of a flex
 * temperature device, shown while the sensor type class parameter reports its Rtd state. The group
 * subscribes to type-class changes, and each change reruns InitializeComponents, which builds the
 * correction layout on the UI thread only while the group has no components. AddCorrectionSection
 * creates a UI-only combo parameter (Disabled, 1, 2 or 3 points), picks its starting state from
 * which device correction values are nonzero, and lays out three point sections whose visibility
 * follows that state. Changing the combo relabels the fields and zeroes the device values the
 * chosen mode does not use, and the "Update value" buttons copy the live measurement into an
 * uncorrected parameter.
 */
using Ralrarex.Visuals.SensorPlugin.Groups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Signals;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Groups.LeftPane.Parametrization
{
    public class SensorCorrectionGroupViewModel : ShowWhenAllReadGroupViewModelBase<FlexTopConfigBusDeviceModel>
    {
        /// <summary>
        /// Logger shared by all instances. It records failures to read the measurement signal
        /// before the user is notified.
        /// </summary>
        private static readonly ILogger Logger = Logger<SensorCorrectionGroupViewModel>.Create();
        /// <summary>
        /// Used only to show an error notification when the measurement value cannot be read.
        /// </summary>
        private readonly INotificationService _notificationService;
        /// <summary>
        /// Text-box view models for the corrected and uncorrected fields are kept in fields so that
        /// SetParameterTitles can relabel them after the layout is built.
        /// </summary>
        private DeviceGroupTextAndTextBoxViewModel _corrected1Vm;
        private DeviceGroupTextAndTextBoxViewModel _corrected2Vm;
        private DeviceGroupTextAndTextBoxViewModel _corrected3Vm;
        private IRtdCorrectionPt1CorrectedParameter _correctionParam1;
        private IRtdCorrectionPt2CorrectedParameter _correctionParam2;
        private IRtdCorrectionPt3CorrectedParameter _correctionParam3;
        private IRtdCorrectionPt1UncorrectedParameter _correctionUncorrectedParam1;
        private IRtdCorrectionPt2UncorrectedParameter _correctionUncorrectedParam2;
        private IRtdCorrectionPt3UncorrectedParameter _correctionUncorrectedParam3;
        /// <summary>
        /// UI-only combo parameter created by GetSensorCorrectionUiParameter. It is not read from
        /// the device, and its state drives every visibility condition and label in the group.
        /// </summary>
        private ILongParameter _rtdCorrectionParameter;
        private ISensorTypeClassParameter _typeClassParameter;
        private DeviceGroupTextAndTextBoxViewModel _uncorrected1Vm;
        private DeviceGroupTextAndTextBoxViewModel _uncorrected2Vm;
        private DeviceGroupTextAndTextBoxViewModel _uncorrected3Vm;

        public SensorCorrectionGroupViewModel(IDeviceModelManager deviceModelManager,
            INotificationService notificationService) : base(deviceModelManager)
        {
            _notificationService = notificationService;
        }

        public override string DisplayName => "Sensor Correction";
        public override int SortingIndex => 4;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The group is offered in these two document types and in no others, whatever item is
            // passed.
            return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;
        }

        public override void Dispose()
        {
            // Detaches the type-class handler so that a disposed group no longer rebuilds or
            // changes visibility when the device value changes.
            _typeClassParameter?.UnsubscribeValueChanged(TypeClassParameter_ValueChanged);

            base.Dispose();
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Without the type class parameter the method returns before base initialization, and
            // _typeClassParameter stays null.
            if (!DeviceModel.HasParameter<ISensorTypeClassParameter>())
            {
                return;
            }
            _typeClassParameter = DeviceModel.GetParameter<ISensorTypeClassParameter>();
            // Visibility is set here from the current type class, before components exist, and
            // InitializeComponents sets it again after every change.
            IsVisible = _typeClassParameter.IsStateActive(SensorTypeClassParameter.States.Rtd) ||
                        _typeClassParameter.IsStateActive(SensorTypeClassParameter.States.Rtd);

            // Unsubscribing before subscribing keeps exactly one handler attached if
            // initialization runs more than once.
            _typeClassParameter?.UnsubscribeValueChanged(TypeClassParameter_ValueChanged);
            _typeClassParameter = DeviceModel.GetParameter<ISensorTypeClassParameter>();
            _typeClassParameter.SubscribeValueChanged(TypeClassParameter_ValueChanged);

            base.InitializeDeviceGroupComponents();
        }

        protected override void SetupRelevantParameterCollection()
        {
            // Registers the type class and all six correction parameters as the group's relevant
            // parameters. These are the parameters the group reads and writes.
            var parameters = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<ISensorTypeClassParameter>(),
                DeviceModel.GetParameter<IRtdCorrectionPt1CorrectedParameter>(),
                DeviceModel.GetParameter<IRtdCorrectionPt1UncorrectedParameter>(),
                DeviceModel.GetParameter<IRtdCorrectionPt2CorrectedParameter>(),
                DeviceModel.GetParameter<IRtdCorrectionPt2UncorrectedParameter>(),
                DeviceModel.GetParameter<IRtdCorrectionPt3CorrectedParameter>(),
                DeviceModel.GetParameter<IRtdCorrectionPt3UncorrectedParameter>()
            };
            _parameterCollection = new ParameterCollection(parameters);
        }


        protected override void InitializeComponents()
        {
            IsVisible = _typeClassParameter.IsStateActive(SensorTypeClassParameter.States.Rtd) ||
                        _typeClassParameter.IsStateActive(SensorTypeClassParameter.States.Rtd);

            // The None() check means the layout is built once. Later type-class changes only
            // toggle IsVisible, and a group that starts hidden builds its layout on the first
            // change that makes it visible.
            if (IsVisible && DeviceGroupComponents.None())
            {
                // AddCorrectionSection creates view models. Running it through Caliburn.Micro's
                // Execute.OnUIThread keeps that on the UI thread even when the trigger is a
                // parameter event raised elsewhere.
                Execute.OnUIThread(AddCorrectionSection);
            }
        }

        private void TypeClassParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            InitializeComponents();
        }

        private void AddCorrectionSection()
        {
            // The combo parameter is created only on the first call and reused afterwards, so any
            // earlier handler is removed here and attached again at the end of the method.
            _rtdCorrectionParameter?.UnsubscribeValueChanged(RtdCorrectionParameter_ValueChanged);
            if (_rtdCorrectionParameter == null)
            {
                _rtdCorrectionParameter = GetSensorCorrectionUiParameter();
            }

            _correctionParam1 = DeviceModel.GetParameter<IRtdCorrectionPt1CorrectedParameter>();
            _correctionUncorrectedParam1 = DeviceModel.GetParameter<IRtdCorrectionPt1UncorrectedParameter>();
            _correctionParam2 = DeviceModel.GetParameter<IRtdCorrectionPt2CorrectedParameter>();
            _correctionUncorrectedParam2 = DeviceModel.GetParameter<IRtdCorrectionPt2UncorrectedParameter>();
            _correctionParam3 = DeviceModel.GetParameter<IRtdCorrectionPt3CorrectedParameter>();
            _correctionUncorrectedParam3 = DeviceModel.GetParameter<IRtdCorrectionPt3UncorrectedParameter>();

            // Infers the mode from the stored values. For example, corrected1 = 0.5 with
            // everything else 0 gives only canBe1Point, which selects Point1. Setting uncorrected1
            // = 20 as well makes canBe2Point true, which selects Point2. Any nonzero third-point
            // value selects Point3.
            bool canBe1Point = _correctionParam1.Value != 0f && _correctionUncorrectedParam1.Value == 0f;
            bool canBe2Point = _correctionUncorrectedParam1.Value != 0f ||
                               _correctionParam2.Value != 0f || _correctionUncorrectedParam2.Value != 0f;
            bool canBe3Point = _correctionParam3.Value != 0f || _correctionUncorrectedParam3.Value != 0f;

            // The inferred state is set before the value-changed handler is subscribed at the end
            // of this method, so this call does not reach RtdCorrectionParameter_ValueChanged.
            SetActiveStateOfComboBoxParam(_rtdCorrectionParameter, canBe1Point, canBe2Point, canBe3Point);

            var correctionSection = AddSection(new DeviceGroupSectionViewModel("Correction settings"));
            correctionSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(_rtdCorrectionParameter));

            // Despite the names, this condition holds in Point1, Point2 or Point3. The "To3Point"
            // condition holds in Point2 or Point3, and the "To2Point" condition holds only in
            // Point3.
            var visibileWhenRtdCorrectionParameterTo1Point = new StateVisibilityCondition(_rtdCorrectionParameter,
                new List<Enum>
                {
                    RtdSensorCorrectionParameterStates.Point1,
                    RtdSensorCorrectionParameterStates.Point2,
                    RtdSensorCorrectionParameterStates.Point3
                });
            var visibileWhenRtdCorrectionParameterTo3Point = new StateVisibilityCondition(_rtdCorrectionParameter,
                new List<Enum> { RtdSensorCorrectionParameterStates.Point2, RtdSensorCorrectionParameterStates.Point3 });
            var visibileWhenRtdCorrectionParameterTo2Point =
                new StateVisibilityCondition(_rtdCorrectionParameter, RtdSensorCorrectionParameterStates.Point3);

            var firstPointSection = AddSection(new DeviceGroupSectionViewModel("1st point"));
            // Each field is registered with the group through AddComponent and also placed in its
            // section, so it follows both the section's visibility and its own condition.
            _corrected1Vm =
                AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel((INumericParameter)_correctionParam1));
            _corrected1Vm.AddVisibilityCondition(visibileWhenRtdCorrectionParameterTo1Point);
            _uncorrected1Vm =
                AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel((INumericParameter)_correctionUncorrectedParam1));
            // In 1-point mode the uncorrected field and its button stay hidden, so only the
            // corrected value, labelled as the sensor offset, is shown.
            _uncorrected1Vm.AddVisibilityCondition(visibileWhenRtdCorrectionParameterTo3Point);
            firstPointSection.AddComponent(_corrected1Vm);
            firstPointSection.AddComponent(_uncorrected1Vm);
            // The first-point section is hidden only when correction is Disabled.
            firstPointSection.VisibilityCondition = visibileWhenRtdCorrectionParameterTo1Point;
            // Each button copies the current measurement into its own uncorrected parameter. The
            // lambda returns a completed task because the copy runs synchronously.
            var updateAcquireMeasurementButton1 =
                AddComponent(new DeviceGroupButtonViewModel("Update value",
                    () =>
                    {
                        SetMeasurementValueForUncorrectedParameter(_correctionUncorrectedParam1);
                        return Task.CompletedTask;
                    }));
            updateAcquireMeasurementButton1.AddVisibilityCondition(visibileWhenRtdCorrectionParameterTo3Point);
            firstPointSection.AddComponent(updateAcquireMeasurementButton1);

            correctionSection.AddComponent(firstPointSection);

            var secondPointSection = AddSection(new DeviceGroupSectionViewModel("2nd point"));
            _corrected2Vm =
                AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel((INumericParameter)_correctionParam2));
            _uncorrected2Vm =
                AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel((INumericParameter)_correctionUncorrectedParam2));
            secondPointSection.AddComponent(_corrected2Vm);
            secondPointSection.AddComponent(_uncorrected2Vm);
            // The second point is shown in 2-point and 3-point modes.
            secondPointSection.VisibilityCondition = visibileWhenRtdCorrectionParameterTo3Point;
            var updateAcquireMeasurementButton2 =
                AddComponent(new DeviceGroupButtonViewModel("Update value",
                    () =>
                    {
                        SetMeasurementValueForUncorrectedParameter(_correctionUncorrectedParam2);
                        return Task.CompletedTask;
                    }));
            secondPointSection.AddComponent(updateAcquireMeasurementButton2);
            correctionSection.AddComponent(secondPointSection);

            var thirdPointSection = AddSection(new DeviceGroupSectionViewModel("3rd point"));
            _corrected3Vm =
                AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel((INumericParameter)_correctionParam3));
            _uncorrected3Vm =
                AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel((INumericParameter)_correctionUncorrectedParam3));
            thirdPointSection.AddComponent(_corrected3Vm);
            thirdPointSection.AddComponent(_uncorrected3Vm);
            var updateAcquireMeasurementButton3 =
                AddComponent(new DeviceGroupButtonViewModel("Update value",
                    () =>
                    {
                        SetMeasurementValueForUncorrectedParameter(_correctionUncorrectedParam3);
                        return Task.CompletedTask;
                    }));
            thirdPointSection.AddComponent(updateAcquireMeasurementButton3);
            // The third point is shown only in 3-point mode.
            thirdPointSection.VisibilityCondition = visibileWhenRtdCorrectionParameterTo2Point;
            correctionSection.AddComponent(thirdPointSection);

            // Subscribing after the layout exists means the handler can safely use the text-box
            // view models that SetParameterTitles touches.
            _rtdCorrectionParameter.SubscribeValueChanged(RtdCorrectionParameter_ValueChanged);
            // Applies labels for the inferred state directly. Any values it zeroes are already
            // zero: for example, Point1 is chosen only when canBe2Point and canBe3Point are false,
            // which requires uncorrected1 and both point-2 and point-3 values to be 0.
            SetParameterTitles();
        }

        private void SetMeasurementValueForUncorrectedParameter(IFloatParameter uncorrectedParameter)
        {
            try
            {
                var signal = DeviceModel.GetSignal<MeasurementTemperatureSignal>();
                // Reads the raw value from whichever scaled signal type backs the measurement and
                // widens it to double. An unrecognized signal type writes NaN into the parameter.
                uncorrectedParameter.ScaledValue = signal.BaseSignal switch
                {
                    Ralrarex.Common.Signals.ScaledSignal<float> scaled => scaled.UnscaledValue,
                    Ralrarex.Common.Signals.ScaledSignal<int> scaled => scaled.UnscaledValue,
                    Ralrarex.Common.Signals.ScaledSignal<uint> scaled => scaled.UnscaledValue,
                    _ => double.NaN
                };
            }
            catch (Exception ex)
            {
                // When an exception is thrown before the assignment, the parameter keeps its old
                // value, the failure is logged, and the user sees a notification.
                Logger.Error(ex, "Error reading measurement value from device.");
                _notificationService.NotifyError("Measurement Error", "Could not get measurement value from device.");
            }
        }

        private void RtdCorrectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            SetParameterTitles();
        }

        private void SetParameterTitles()
        {
            // If ActualStateFlag is not an RtdSensorCorrectionParameterStates value, for example
            // null, the labels and stored values are left as they are.
            if (_rtdCorrectionParameter.ActualStateFlag is RtdSensorCorrectionParameterStates flag)
            {
                switch (flag)
                {
                    case RtdSensorCorrectionParameterStates.Disabled:
                        AdjustUiForDisabled();
                        break;
                    case RtdSensorCorrectionParameterStates.Point1:
                        AdjustUiFor1Point();
                        break;
                    case RtdSensorCorrectionParameterStates.Point2:
                        AdjustUiFor2Point();
                        break;
                    case RtdSensorCorrectionParameterStates.Point3:
                        AdjustUiFor3Point();
                        break;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// In 3-point mode all six fields use the generic labels and no stored value is cleared.
        /// </summary>
        private void AdjustUiFor3Point()
        {
            _corrected1Vm.DescriptionText = "Corrected value:";
            _uncorrected1Vm.DescriptionText = "Uncorrected value:";
            _corrected2Vm.DescriptionText = "Corrected value:";
            _uncorrected2Vm.DescriptionText = "Uncorrected value:";
            _corrected3Vm.DescriptionText = "Corrected value:";
            _uncorrected3Vm.DescriptionText = "Uncorrected value:";
        }

        /// <summary>
        /// Going from 3 to 2 points clears only point 3. Going from 1 to 2 points clears nothing,
        /// because only the labels are rewritten.
        /// </summary>
        private void AdjustUiFor2Point()
        {
            // 3rd point is lost when going to 2 point from 3 point flow
            _correctionParam3.Value = 0;
            _correctionUncorrectedParam3.Value = 0;

            _corrected1Vm.DescriptionText = "Corrected low value:";
            _uncorrected1Vm.DescriptionText = "Uncorrected low value:";
            _corrected2Vm.DescriptionText = "Corrected high value:";
            _uncorrected2Vm.DescriptionText = "Uncorrected high value:";
        }

        /// <summary>
        /// Everything except corrected1 is zeroed, so the sensor offset is the only value kept. The
        /// other labels are not changed because their fields are hidden in this mode.
        /// </summary>
        private void AdjustUiFor1Point()
        {
            // 2nd point is lost when going to 1 point flow from 2 or 3 point flows
            _correctionUncorrectedParam1.Value = 0;
            _correctionParam2.Value = 0;
            _correctionUncorrectedParam2.Value = 0;
            _correctionParam3.Value = 0;
            _correctionUncorrectedParam3.Value = 0;

            _corrected1Vm.DescriptionText = "Sensor offset:";
        }

        /// <summary>
        /// Clears all six device values. The labels are left as they were because the first-point
        /// section, and with it every point field, is hidden in Disabled.
        /// </summary>
        private void AdjustUiForDisabled()
        {
            _correctionParam1.Value = 0;
            _correctionUncorrectedParam1.Value = 0;
            _correctionParam2.Value = 0;
            _correctionUncorrectedParam2.Value = 0;
            _correctionParam3.Value = 0;
            _correctionUncorrectedParam3.Value = 0;
        }

        /// <summary>
        /// LongUiParameter is built with null, so this combo is a local view-side parameter with
        /// numeric states 0 to 3 mapped to the correction modes.
        /// </summary>
        private static ILongParameter GetSensorCorrectionUiParameter()
        {
            var parameter = new LongUiParameter(null)
            {
                Title = "Sensor correction"
            };
            parameter.AddState(new DeviceState(0, RtdSensorCorrectionParameterStates.Disabled));
            parameter.AddState(new DeviceState(1, RtdSensorCorrectionParameterStates.Point1));
            parameter.AddState(new DeviceState(2, RtdSensorCorrectionParameterStates.Point2));
            parameter.AddState(new DeviceState(3, RtdSensorCorrectionParameterStates.Point3));
            // The first state enumerated becomes the default, and Disabled is then made active
            // until AddCorrectionSection applies the inferred state.
            parameter.DefaultDeviceState = parameter.EnumDeviceStates().First();
            parameter.SetActiveState(RtdSensorCorrectionParameterStates.Disabled);
            return parameter;
        }

        /// <summary>
        /// Priority runs 3 &gt; 2 &gt; 1. Disabled is chosen only when no flag is set, so
        /// canBe3Point wins even when canBe1Point is also true.
        /// </summary>
        private static void SetActiveStateOfComboBoxParam(ILongParameter comboBoxParameter, bool canBe1Point,
            bool canBe2Point, bool canBe3Point)
        {
            if (!canBe1Point && !canBe2Point && !canBe3Point)
            {
                comboBoxParameter.SetActiveState(RtdSensorCorrectionParameterStates.Disabled);
            }
            else if (canBe3Point)
            {
                comboBoxParameter.SetActiveState(RtdSensorCorrectionParameterStates.Point3);
            }
            else if (canBe2Point)
            {
                comboBoxParameter.SetActiveState(RtdSensorCorrectionParameterStates.Point2);
            }
            else
            {
                comboBoxParameter.SetActiveState(RtdSensorCorrectionParameterStates.Point1);
            }
        }
    }
}
