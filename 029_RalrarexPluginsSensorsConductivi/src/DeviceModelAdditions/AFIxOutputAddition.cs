/*
 * Registers the parameters of a four-range output on the shared device model and answers the
 * output logic's lookups for the temperature range bounds and for visibility. AttachParameters has
 * to run before the two getters, because they fetch by interface the parameters that the attach
 * calls put on the same DeviceModel. Both visibility conditions are constant true, so the
 * temperature settings and the conductivity/concentration settings are always shown for this
 * output.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;

public class AFIxOutputAddition : OutputAddition
{
    /// <summary>
    /// Four ranges, matching the four LRV/URV pairs attached below for conductivity and for
    /// concentration.
    /// </summary>
    public override RangesEnum Ranges => RangesEnum.OneToFour;
    
    public override void AttachParameters()
    {
        // Damping is tied to the named device variable with a factor of 1, unlike the factor of
        // 1000 used below for the conductivity range bounds.
        DeviceModel.AttachParameter<OutputDampingParameter>()
            .WithVariableId("V_Cond_Current_Limit")
            .WithFactor(1);
        // The current limits, error channel and error value are attached with their default
        // settings.
        DeviceModel.AttachParameter<OutputTempLowerCurrentLimitParameter>();
        DeviceModel.AttachParameter<OutputTempUpperCurrentLimitParameter>();
        DeviceModel.AttachParameter<OutputCondLowerCurrentLimitParameter>();
        DeviceModel.AttachParameter<OutputCondUpperCurrentLimitParameter>();
        DeviceModel.AttachParameter<OutputErrorChannelParameter>();
        DeviceModel.AttachParameter<OutputErrorValueParameter>();
        // Every conductivity range bound, LRV and URV for ranges 1 to 4, gets a factor of 1000.
        // The concentration bounds that follow get no factor.
        DeviceModel.AttachParameter<OutputConductivityRange1LrvParameter>()
            .WithFactor(1000);
        DeviceModel.AttachParameter<OutputConductivityRange1UrvParameter>()
            .WithFactor(1000);
        DeviceModel.AttachParameter<OutputConductivityRange2LrvParameter>()
            .WithFactor(1000);
        DeviceModel.AttachParameter<OutputConductivityRange2UrvParameter>()
            .WithFactor(1000);
        DeviceModel.AttachParameter<OutputConductivityRange3LrvParameter>()
            .WithFactor(1000);
        DeviceModel.AttachParameter<OutputConductivityRange3UrvParameter>()
            .WithFactor(1000);
        DeviceModel.AttachParameter<OutputConductivityRange4LrvParameter>()
            .WithFactor(1000);
        DeviceModel.AttachParameter<OutputConductivityRange4UrvParameter>()
            .WithFactor(1000);
        DeviceModel.AttachParameter<OutputConcentrationRange1LrvParameter>();
        DeviceModel.AttachParameter<OutputConcentrationRange1UrvParameter>();
        DeviceModel.AttachParameter<OutputConcentrationRange2LrvParameter>();
        DeviceModel.AttachParameter<OutputConcentrationRange2UrvParameter>();
        DeviceModel.AttachParameter<OutputConcentrationRange3LrvParameter>();
        DeviceModel.AttachParameter<OutputConcentrationRange3UrvParameter>();
        DeviceModel.AttachParameter<OutputConcentrationRange4LrvParameter>();
        DeviceModel.AttachParameter<OutputConcentrationRange4UrvParameter>();
        // Both temperature bounds take their unit from the temperature unit descriptor parameter,
        // so they follow the selected temperature unit.
        DeviceModel.AttachParameter<OutputTemperatureLrvLongParameter>()
            .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
        DeviceModel.AttachParameter<OutputTemperatureUrvLongParameter>()
            .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
    }

    /// <summary>
    /// Looks up the long-typed LRV attached above through its interface, so the value is only there
    /// after AttachParameters has run.
    /// </summary>
    public override INumericParameter GetOutputTemperatureLrvParameter()
    {
        return DeviceModel.GetParameter< IOutputTemperatureLrvLongParameter>();
    }

    public override INumericParameter GetOutputTemperatureUrvParameter()
    {
        return DeviceModel.GetParameter<IOutputTemperatureUrvLongParameter>();
    }

    /// <summary>
    /// A constant true condition, so these parameters are never hidden for this output.
    /// </summary>
    public override IVisibilityCondition GetTemperatureParametersVisibilityCondition()
    {
        return new ConstantVisibilityCondition(true);
    }

    public override IVisibilityCondition GetConductivityConcentrationParametersVisibilityCondition()
    {
        return new ConstantVisibilityCondition(true);
    }
}
