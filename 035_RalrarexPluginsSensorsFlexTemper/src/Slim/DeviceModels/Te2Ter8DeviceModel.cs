/*
 * Builds a device model for one sensor variant on top of the shared Flex top base. The constructor
 * fills one set of device specific values: temperature and resistance scaling, range limits, spans
 * and other constants, which the range parameters and a converter read. AttachSignals adds a
 * temperature signal and an output current signal, both with the id "Measurement", each backed by
 * a parameter-based converter. AttachParameters adds two limit-providing parameters and the lower
 * and upper range parameters, handing every one of them the same SpecificValues instance.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels
{
    public class Te2Ter8DeviceModel : FlexTopExcept2203DeviceModelBase
    {
        public Te2Ter8DeviceModel(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer, IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer, flexParameterValueChangeHandlerFactory)
        {
            // TemperatureFactor and TemperatureOffset equal the 0.025 and 250 hard-coded in the
            // temperature and output current converters, so editing them here does not change
            // those converters. ResistanceOffset and ResistanceFactor, by contrast, are passed
            // into the output current converter below.
            SpecificValues = new DeviceSpecificValues
            {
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
        
        protected override void AttachSignals()
        {
            base.AttachSignals();
            
            // The temperature signal takes its unit from the temperature unit parameter, so its
            // displayed unit follows the user's choice. Its converter raises ConversionChanged
            // when that parameter or the sensor type class changes.
            AttachSignal<MeasurementValueSignal>()
                .WithId("Measurement")
                .WithTitle("Temperature")
                .WithUnitProvidingParameter<TemperatureUnitVirtualParameter>()
                .WithParameterBasedConverter(new MeasurementTemperatureConverter());
            
            // Uses the resistance offset and factor from SpecificValues for non-RTD sensor type
            // classes. The milliampere unit is fixed, unlike the temperature signal's.
            AttachSignal<OutputCurrentMeasurementValueSignal>()
                .WithId("Measurement")
                .WithTitle("Output current")
                .WithUnit(Common.Utils.Unit.Milliampere)
                .WithParameterBasedConverter(new OutputCurrentConverter(SpecificValues.ResistanceOffset, SpecificValues.ResistanceFactor));
        }

        protected override void AttachParameters()
        {
            base.AttachParameters();

            // The limit-providing parameters are attached before the range parameters that name
            // them as limiters. Each initializer casts to its concrete type and assigns the shared
            // SpecificValues, so all four parameters see identical limits.
            AttachParameter<UserLrvLimitProvidingParameter>().WithInitializer(parameter => { 
                ((UserLrvLimitProvidingParameter)parameter).SpecificValues = SpecificValues; });
            
            AttachParameter<UserUrvLimitProvidingParameter>().WithInitializer(parameter => { 
                ((UserUrvLimitProvidingParameter)parameter).SpecificValues = SpecificValues; });

            AttachParameter<UserLrvParameter>().WithLimiterProvidingParameter<UserLrvLimitProvidingParameter>().WithInitializer(parameter => { 
                ((UserLrvParameter)parameter).SpecificValues = SpecificValues; });
            
            AttachParameter<UserUrvParameter>().WithLimiterProvidingParameter<UserUrvLimitProvidingParameter>().WithInitializer(parameter => { 
                ((UserUrvParameter)parameter).SpecificValues = SpecificValues; });
        }
    }
}
