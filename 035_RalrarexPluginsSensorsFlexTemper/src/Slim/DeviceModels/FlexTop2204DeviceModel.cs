/*
 * Defines the device model for one variant. The constructor fills SpecificValues with this
 * variant's constants. The two attach overrides add measurement signals and range parameters to
 * the base lists. Three signals share the id "Measurement" and differ in signal type, title and
 * converter. The resistance and output-current converters take the resistance offset and factor
 * from SpecificValues. Each parameter added here gets SpecificValues through its initializer, so
 * its range limits and calculations use the constants set in the constructor.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels
{
    /// <summary>
    /// Derives from FlexTopExcept2203DeviceModelBase and passes every dependency to it unchanged.
    /// </summary>
    public class FlexTop2204DeviceModel : FlexTopExcept2203DeviceModelBase
    {
        public FlexTop2204DeviceModel(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer, IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory) :
            base(sensor, variableSyncManager, deviceCommandFactory, builderContainer, flexParameterValueChangeHandlerFactory)
        {
            // SpecificValues must already be assigned when AttachSignals runs, because
            // ResistanceOffset and ResistanceFactor are read there to build the converters. The
            // parameter initializers read it only when they run.
            SpecificValues = new DeviceSpecificValues
            {
                TemperatureFactor = 0.025,
                TemperatureOffset = 250,
                ResistanceFactor = 0.09615,
                ResistanceOffset = 6000,
                TemperatureLrvMinimum = -100,
                TemperatureLrvMaximum = 135,
                TemperatureUrvMinimum = -75,
                TemperatureUrvMaximum = 160,
                TemperatureSpan = 25,
                ResistanceMinimum = 0,
                ResistanceMaximum = 1000,
                ResistanceSpan = 5,
                Resolution = 0.0164061586,
                TableOffset = 284.47943257,
                MaxCableResistance = 40,
                RackCalculationSubtractionValue = 20000
            };
        }

        protected override void AttachSignals()
        {
            base.AttachSignals();
            // The temperature signal takes its unit from TemperatureUnitVirtualParameter, so its
            // unit follows that parameter instead of being fixed as it is for output current.
            AttachSignal<MeasurementValueSignal>()
                .WithId("Measurement")
                .WithTitle("Temperature")
                .WithUnitProvidingParameter<TemperatureUnitVirtualParameter>()
                .WithParameterBasedConverter(new MeasurementTemperatureConverter());
            AttachSignal<OhmMeasurementValueSignal>()
                .WithId("Measurement")
                .WithTitle("Resistance")
                .WithParameterBasedConverter(new MeasurementResistanceConverter(SpecificValues.ResistanceOffset, SpecificValues.ResistanceFactor));
            // Output current is fixed to milliamperes and uses the same resistance offset and
            // factor as the resistance converter.
            AttachSignal<OutputCurrentMeasurementValueSignal>()
                .WithId("Measurement")
                .WithTitle("Output current")
                .WithUnit(Unit.Milliampere)
                .WithParameterBasedConverter(new OutputCurrentConverter(SpecificValues.ResistanceOffset, SpecificValues.ResistanceFactor));
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();
            // The limit-providing parameters are attached ahead of UserLrvParameter and
            // UserUrvParameter, which name them as their limiters.
            AttachParameter<UserLrvLimitProvidingParameter>()
                .WithInitializer(parameter => ((UserLrvLimitProvidingParameter)parameter).SpecificValues = SpecificValues);
            AttachParameter<UserUrvLimitProvidingParameter>()
                .WithInitializer(parameter => ((UserUrvLimitProvidingParameter)parameter).SpecificValues = SpecificValues);
            AttachParameter<UserLrvParameter>()
                .WithLimiterProvidingParameter<UserLrvLimitProvidingParameter>()
                .WithInitializer(parameter => ((UserLrvParameter)parameter).SpecificValues = SpecificValues);
            AttachParameter<UserUrvParameter>()
                .WithLimiterProvidingParameter<UserUrvLimitProvidingParameter>()
                .WithInitializer(parameter => ((UserUrvParameter)parameter).SpecificValues = SpecificValues);
            // AdjustLineXCalculatedParameter has no limiter and gets only SpecificValues.
            AttachParameter<AdjustLineXCalculatedParameter>()
                .WithInitializer(parameter => ((AdjustLineXCalculatedParameter)parameter).SpecificValues = SpecificValues);

        }
    }
}
