/*
 * Configures a concrete EBxxx device model through the override hooks of EBxxxDeviceModelBase. It
 * adds one model addition, an alarm signal and three switching-state signals read from
 * process-data sub-indexes, and parameters for the interpolator, the speed filter and temperature.
 * Each Attach override first runs the base version and then adds its own entries, so the model
 * holds the base set plus these. Every entry is set up through chained builder calls that give its
 * id, variable, sub-index, unit, limits, title or default state.
 */
using System.Collections.Generic;
using Autofac;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.EBxxx
{
    public sealed class EBxxxDeviceModel40001 : EBxxxDeviceModelBase
    {
        /// <summary>
        /// Passes all four dependencies unchanged to the base constructor and keeps no state of its
        /// own.
        /// </summary>
        public EBxxxDeviceModel40001(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
            base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            // Returns a fresh one-element array on each call, so OutputABAddition is the only
            // addition this override supplies.
            return new []
            {
                new OutputABAddition()
            };
        }

        protected override void AttachSignals()
        {
            base.AttachSignals();

            // The sub-index ids do not follow the signal order: alarm is read from sub-index 4,
            // SSC1 from 6, SSC2 from 5 and SSC3 from 3.
            AttachSignal<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc.AlarmStateSignal>()
                .WithId("PI_ProcessData_SubIndex4");
            AttachSignal<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState.Ssc1StateSignal>()
                .WithId("PI_ProcessData_SubIndex6");
            AttachSignal<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState.Ssc2StateSignal>()
                .WithId("PI_ProcessData_SubIndex5");
            AttachSignal<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState.Ssc3StateSignal>()
                .WithId("PI_ProcessData_SubIndex3");
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();

            AttachParameter<InterpolatorPulsesPerRevolutionParameter>();
            // Only a title and a default state are set on these entries; the averaging time gets
            // default state 5 and the interpolator factor gets default state 1.
            AttachParameter<MovingAverageFilterStatusParameter>()
                .WithTitle("Speed filter");
            AttachParameter<MovingAverageFilterSpeedAveragingTimeParameter>()
                .WithTitle("Speed filter time")
                .WithDefaultState(5);
            AttachParameter<InterpolatorFactorStateParameter>()
                .WithDefaultState(1);

            // Device temperature is shown in degrees Celsius and limited to the range -50 to 150.
            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.DeviceTemperatureParameter>()
                .WithUnit(Common.Utils.Unit.Celsius)
                .WithMinLimit(-50d)
                .WithMaxLimit(150d);

            // The lifetime minimum and maximum share the variable V_DeviceTemp and are told apart
            // only by sub-index, 4 for the minimum and 5 for the maximum.
            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.TemperatureLifeTimeMinParameter>()
                .WithVariableId("V_DeviceTemp")
                .WithSubIndex(4)
                .WithUnit(Common.Utils.Unit.Celsius)
                .WithNumberFormat(Common.Utils.NumberFormat.Default)
                .WithTitle("Min. temperature");

            AttachParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.TemperatureLifeTimeMaxParameter>()
                    .WithVariableId("V_DeviceTemp")
                    .WithSubIndex(5)
                    .WithUnit(Common.Utils.Unit.Celsius)
                    .WithNumberFormat(Common.Utils.NumberFormat.Default)
                    .WithTitle("Max. temperature");
        }
    }
}
