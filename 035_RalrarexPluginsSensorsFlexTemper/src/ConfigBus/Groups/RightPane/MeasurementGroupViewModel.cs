/*
 * Builds the read-only measurement group shown on the alternative pane of monitoring and
 * parametrization documents. Current and percentage readouts are always present. Temperature,
 * resistance, millivolt and cable resistance readouts are tied to visibility conditions on the
 * sensor class or the RTD connection type. The relevant parameter collection names the sensor
 * class, cable resistance and temperature unit parameters, and stores them in the inherited
 * collection field for the base class to use.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Signals;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Groups.RightPane
{
    public class MeasurementGroupViewModel : ShowWhenAllReadGroupViewModelBase<FlexTopConfigBusDeviceModel>
    {
        public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        #region Overrides of GroupViewModelBase

        /// <summary>
        /// Sorting index 0 and the alternative-pane flag place this group apart from the left-pane
        /// settings group, which uses index 1.
        /// </summary>
        public override string DisplayName => "Measurement";
        public override int SortingIndex => 0;
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;
        }

        /// <summary>
        /// Unlike the settings group, this method fetches parameters and signals without any
        /// HasParameter check.
        /// </summary>
        protected override void InitializeComponents()
        {
            var sensorType = DeviceModel.GetParameter<ISensorTypeClassParameter>();

            AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(DeviceModel.GetSignal<MeasurementCurrentSignal>(), true));

            // Temperature is shown only for Rtd or Tc. For example, class Ohm or Mv hides it.
            var tempVisibilityCondition = new StateVisibilityCondition(sensorType,
                new List<System.Enum>{
                    SensorTypeClassParameter.States.Rtd,
                    SensorTypeClassParameter.States.Tc
                });
            AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(DeviceModel.GetSignal<MeasurementTemperatureSignal>(), true))
                .AddVisibilityCondition(tempVisibilityCondition);

            AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(DeviceModel.GetSignal<MeasurementPercentageSignal>(), true));

            // Resistance is shown for Rtd, Ohm and PotMeter, so an RTD shows both temperature and
            // ohms.
            var resVisibilityCondition = new StateVisibilityCondition(sensorType,
                 new List<System.Enum>{
                    SensorTypeClassParameter.States.Rtd,
                    SensorTypeClassParameter.States.Ohm,
                    SensorTypeClassParameter.States.PotMeter,
                });
            AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(DeviceModel.GetSignal<MeasurementOhmSignal>(), true))
                .AddVisibilityCondition(resVisibilityCondition); ;

            // Millivolts are shown for Tc and Mv, so a thermocouple shows both temperature and mV.
            var mvVisibilityCondition = new StateVisibilityCondition(sensorType,
                 new List<System.Enum>{
                    SensorTypeClassParameter.States.Tc,
                    SensorTypeClassParameter.States.Mv});

            AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(DeviceModel.GetSignal<MeasurementMvSignal>(), true))
                .AddVisibilityCondition(mvVisibilityCondition);

            // This condition checks only the connection type, not the sensor class, so a 2-wire
            // setting shows the cable resistance whatever the class is.
            var cableVisibilityCondition = new StateVisibilityCondition(
                DeviceModel.GetParameter<IRtdConnectionTypeParameter>(), RtdConnectionTypeParameter.States.Wire2);
            AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<IRtdCableResistanceParameter>()))
                .AddVisibilityCondition(cableVisibilityCondition);
        }

        protected override void SetupRelevantParameterCollection()
        {
            // The unit parameter is included even though no component in this group displays it.
            var list = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<ISensorTypeClassParameter>(),
                DeviceModel.GetParameter<IRtdCableResistanceParameter>(),
                DeviceModel.GetParameter<IFlexTemperatureUnitParameter>()
            };

            _parameterCollection = new ParameterCollection(list);
        }
        #endregion
    }
}
