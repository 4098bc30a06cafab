/*
 * Describes one Flex Top sensor variant for the device layer. The constructor fills a table of
 * device-specific scaling and limit values. The attach overrides then add temperature, resistance
 * and output-current signals and user range parameters to the base set. Each parameter that needs
 * the table gets it through an initializer lambda, which reads SpecificValues when it runs, not
 * when it is attached.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;

/// <summary>
///     Device model for Flex Top2202 sensor
/// </summary>
public class FlexTop2202DeviceModel : FlexTopExcept2203DeviceModelBase {
    /// <inheritdoc />
    public FlexTop2202DeviceModel(ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer,
        IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory) : base(
        sensor,
        variableSyncManager,
        deviceCommandFactory,
        builderContainer,
        flexParameterValueChangeHandlerFactory) {
        // TemperatureSpan 25 matches the gap between each pair of bounds: -200 + 25 = -175 for the
        // lower bounds and 825 + 25 = 850 for the upper ones. So LRV and URV windows are offset by
        // that span.
        SpecificValues = new DeviceSpecificValues {
            TemperatureFactor = 0.025,
            TemperatureOffset = 250,

            ResistanceFactor = 0.015625,
            ResistanceOffset = 10000,

            TemperatureLrvMinimum = -200,
            TemperatureLrvMaximum = 825,

            TemperatureUrvMinimum = -175,
            TemperatureUrvMaximum = 850,

            TemperatureSpan = 25,

            ResistanceMinimum = 0,
            ResistanceMaximum = 500,
            ResistanceSpan = 5,

            Resolution = 0.0124664278,

            TableOffset = 5.7544579311,

            MaxCableResistance = 40,
            RackCalculationSubtractionValue = 5000
        };
    }

    /// <inheritdoc />
    protected override void AttachSignals() {
        // Keeps every signal the base model attaches, and the three below are added after them.
        base.AttachSignals();

        // All three signals share the id Measurement and differ by type and title. Temperature
        // takes its unit from TemperatureUnitVirtualParameter instead of a fixed unit.
        AttachSignal<MeasurementValueSignal>()
            .WithId("Measurement")
            .WithTitle("Temperature")
            .WithUnitProvidingParameter<TemperatureUnitVirtualParameter>()
            .WithParameterBasedConverter(new MeasurementTemperatureConverter());

        // The converter gets offset 10000 and factor 0.015625 from the table set in the
        // constructor, so changing those values changes this conversion.
        AttachSignal<OhmMeasurementValueSignal>()
            .WithId("Measurement")
            .WithTitle("Resistance")
            .WithParameterBasedConverter(new MeasurementResistanceConverter(SpecificValues.ResistanceOffset,
                SpecificValues.ResistanceFactor));

        // Output current reuses the resistance offset and factor, not the temperature ones, and is
        // reported in milliamperes.
        AttachSignal<OutputCurrentMeasurementValueSignal>()
            .WithId("Measurement")
            .WithTitle("Output current")
            .WithUnit(Common.Utils.Unit.Milliampere)
            .WithParameterBasedConverter(new OutputCurrentConverter(
                SpecificValues.ResistanceOffset,
                SpecificValues.ResistanceFactor));
    }

    /// <inheritdoc />
    protected override void AttachParameters() {
        base.AttachParameters();

        // The limit-providing parameters are attached here and are then named as limiters by the
        // LRV and URV parameters below.
        AttachParameter<UserLrvLimitProvidingParameter>()
            .WithInitializer(parameter => {
                ((UserLrvLimitProvidingParameter)parameter).SpecificValues = SpecificValues;
            });
        AttachParameter<UserUrvLimitProvidingParameter>()
            .WithInitializer(parameter => {
                ((UserUrvLimitProvidingParameter)parameter).SpecificValues = SpecificValues;
            });

        // Each user range parameter is bound to its matching limit provider and receives the same
        // SpecificValues instance.
        AttachParameter<UserLrvParameter>()
            .WithLimiterProvidingParameter<UserLrvLimitProvidingParameter>()
            .WithInitializer(parameter => {
                ((UserLrvParameter)parameter).SpecificValues = SpecificValues;
            });
        AttachParameter<UserUrvParameter>()
            .WithLimiterProvidingParameter<UserUrvLimitProvidingParameter>()
            .WithInitializer(parameter => {
                ((UserUrvParameter)parameter).SpecificValues = SpecificValues;
            });

        // The casts in these initializers assume the builder hands back an instance of the
        // attached type.
        AttachParameter<AdjustLineXCalculatedParameter>()
            .WithInitializer(parameter => {
                ((AdjustLineXCalculatedParameter)parameter).SpecificValues = SpecificValues;
            });
    }
}
