/*
 * Attaches the output parameters: source selection, damping, current limits, error and fixed
 * values, two conductivity ranges, two concentration ranges, and temperature Lrv and Urv. It then
 * serves the temperature Lrv and Urv parameters and the visibility conditions by looking them up
 * on the device model. Those lookups therefore find the parameters only after AttachParameters has
 * run.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions
{
    public class PACxxOutputAddition : OutputAddition
    {
        /// <inheritdoc />
        public override void AttachParameters()
        {
            DeviceModel.AttachParameter<SelectOutputSourceParameter>();
            DeviceModel.AttachParameter<OutputDampingParameter>();
            DeviceModel.AttachParameter<OutputLowerCurrentLimitParameter>();
            DeviceModel.AttachParameter<OutputUpperCurrentLimitParameter>();
            DeviceModel.AttachParameter<OutputErrorValueParameter>();
            DeviceModel.AttachParameter<OutputFixedValueParameter>();

            // Only ranges 1 and 2 are attached for conductivity and concentration, which matches
            // Ranges returning OneAndTwo.
            DeviceModel.AttachParameter<OutputConductivityRange1LrvParameter>();
            DeviceModel.AttachParameter<OutputConductivityRange1UrvParameter>();
            DeviceModel.AttachParameter<OutputConductivityRange2LrvParameter>();
            DeviceModel.AttachParameter<OutputConductivityRange2UrvParameter>();
            DeviceModel.AttachParameter<OutputConcentrationRange1LrvParameter>();
            DeviceModel.AttachParameter<OutputConcentrationRange1UrvParameter>();
            DeviceModel.AttachParameter<OutputConcentrationRange2LrvParameter>();
            DeviceModel.AttachParameter<OutputConcentrationRange2UrvParameter>();

            // Both temperature range limits take their unit from
            // TemperatureUnitDescriptorParameter.
            DeviceModel.AttachParameter<OutputTemperatureLrvParameter>()
                .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();

            DeviceModel.AttachParameter<OutputTemperatureUrvParameter>()
                .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
        }

        /// <summary>
        /// Reports the two-range layout, consistent with the range parameters attached above.
        /// </summary>
        public override RangesEnum Ranges => RangesEnum.OneAndTwo;

        public override INumericParameter GetOutputTemperatureLrvParameter()
        {
            // Looked up by interface rather than by the concrete type attached above, and returned
            // as INumericParameter.
            return DeviceModel.GetParameter<IOutputTemperatureLrvParameter>();
        }

        public override INumericParameter GetOutputTemperatureUrvParameter()
        {
            return DeviceModel.GetParameter<IOutputTemperatureUrvParameter>();
        }

        public override IVisibilityCondition GetTemperatureParametersVisibilityCondition()
        {
            // Both conditions watch the same SelectOutputSourceParameter. Temperature settings are
            // shown in the Temperature state, and conductivity and concentration settings in the
            // ConductivityOrConcentration state.
            return new StateVisibilityCondition(DeviceModel.GetParameter<ISelectOutputSourceParameter>(),
                SelectOutputSourceParameter.States.Temperature);
        }

        public override IVisibilityCondition GetConductivityConcentrationParametersVisibilityCondition()
        {
            return new StateVisibilityCondition(DeviceModel.GetParameter<ISelectOutputSourceParameter>(),
                SelectOutputSourceParameter.States.ConductivityOrConcentration);
        }
    }
}
