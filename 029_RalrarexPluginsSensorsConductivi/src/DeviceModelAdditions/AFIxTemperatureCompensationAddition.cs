/*
 * Registers the temperature-compensation parameters of an AFIx device model. The forced range
 * selection comes first. Then, for each of ranges 1 to 4, it attaches a compensation parameter, an
 * advanced compensation parameter, that advanced parameter's target temperature and a
 * measurement-range parameter, in that order.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;

namespace Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions
{
    /// <summary>
    /// Represents the <see cref="AFIxTemperatureCompensationAddition"/>.
    /// </summary>
    /// <seealso cref="ConductivityDeviceModelAdditionBase" />
    public class AFIxTemperatureCompensationAddition : ConductivityDeviceModelAdditionBase
    {
        /// <summary>
        /// Attaches the parameters.
        /// </summary>
        public override void AttachParameters()
        {
            // Its Disable and Range1 to Range4 states are the values the switch chart conditions
            // pass to GetRangeVisCondition.
            DeviceModel.AttachParameter<ForceSelectionRangeParameter>();

            DeviceModel.AttachParameter<TemperatureCompensationRange1Parameter>();
            DeviceModel.AttachParameter<AdvancedTemperatureCompensationRange1Parameter>();
            // The target temperature takes its unit from TemperatureUnitDescriptorParameter, and
            // each later range repeats this link. The other three parameters in each group are
            // attached with no builder calls.
            DeviceModel.AttachParameter<AdvancedTemperatureCompensationRange1TargetTemperatureParameter>()
                .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
            DeviceModel.AttachParameter<TemperatureCompensationMeasurementRangeRange1Parameter>();

            DeviceModel.AttachParameter<TemperatureCompensationRange2Parameter>();
            DeviceModel.AttachParameter<AdvancedTemperatureCompensationRange2Parameter>();
            DeviceModel.AttachParameter<AdvancedTemperatureCompensationRange2TargetTemperatureParameter>()
                .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
            DeviceModel.AttachParameter<TemperatureCompensationMeasurementRangeRange2Parameter>();

            DeviceModel.AttachParameter<TemperatureCompensationRange3Parameter>();
            DeviceModel.AttachParameter<AdvancedTemperatureCompensationRange3Parameter>();
            DeviceModel.AttachParameter<AdvancedTemperatureCompensationRange3TargetTemperatureParameter>()
                .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
            DeviceModel.AttachParameter<TemperatureCompensationMeasurementRangeRange3Parameter>();

            DeviceModel.AttachParameter<TemperatureCompensationRange4Parameter>();
            DeviceModel.AttachParameter<AdvancedTemperatureCompensationRange4Parameter>();
            DeviceModel.AttachParameter<AdvancedTemperatureCompensationRange4TargetTemperatureParameter>()
                .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
            DeviceModel.AttachParameter<TemperatureCompensationMeasurementRangeRange4Parameter>();
        }
    }
}
