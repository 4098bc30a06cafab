/*
 * Registers the analog output's teach commands and its scaling and alarm-mode parameters on the
 * device model. Four user parameters, the minimum and maximum distance and the minimum and maximum
 * output value, share the variable V_Output_2PointScaler at subindices 2 to 5. Each one gets its
 * limits from a calculated limit parameter attached just before it. Each limit takes the opposite
 * bound as its source parameter, so the minimum's limit follows the current maximum and the
 * maximum's limit follows the current minimum. The constructor's arguments decide the output unit,
 * the base limits and how the alarm mode is mapped.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.AnalogOutput;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Alarm;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OTxxx.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Plugins.Sensors.OTxxx.Utils;

namespace Ralrarex.Plugins.Sensors.OTxxx.DeviceModelAdditions;

public  class AnalogOutputAddition : DeviceModelAdditionBase
{
    /// <summary>
    /// Factor given both to the output value parameters and to the limit parameters computed for
    /// them, so that values and their limits use one scale.
    /// </summary>
    public const double AnalogOutputScaleFactor = 0.1;
    /// <summary>
    /// Static, so it holds whatever the most recently constructed instance passed in, and every
    /// instance sees that value.
    /// </summary>
    public static double OutputScaleXFactor;
    private readonly AnalogOutputLimitDescription _limiterDescription;
    private readonly Unit _outputUnit;
    private readonly bool _withAlarmModeFreeze;

    /// <summary>
    /// The alarm-mode freeze flag defaults to true and the scale factor defaults to 1.
    /// </summary>
    public AnalogOutputAddition(Unit outputUnit, AnalogOutputLimitDescription limiterDescription, bool withAlarmModeFreeze = true, double outputXFactor = 1)
    {
        _outputUnit = outputUnit;
        _limiterDescription = limiterDescription;
            _withAlarmModeFreeze = withAlarmModeFreeze;
        OutputScaleXFactor = outputXFactor;
    }

    /// <summary>
    /// Each teach command names the process value parameter it is tied to as a dependent parameter.
    /// </summary>
    public override void AttachCommands()
    {
        DeviceModel
            .AttachCommand<TeachAnalogOutputMinDistanceCommand>()
            .WithDependentParameter<AnalogOutputMinProcessValueParameter>();

        DeviceModel
            .AttachCommand<TeachAnalogOutputMaxDistanceCommand>()
            .WithDependentParameter<AnalogOutputMaxProcessValueParameter>();
    }
    
    public override void AttachParameters()
    {
        // Lower-cased title of the output unit, used to build the titles "Min. " and "Max. " for
        // the output value parameters.
        string outputUnit = _outputUnit.GetTitle().ToLower();

        // Minimum distance limit: it starts from the base limits in the limiter description and
        // reads the maximum distance parameter as its source.
        AttachParameter<CalculatedAnalogMinProcessValueLimitParameter>()
            .WithInitializer(x => ((CalculatedAnalogMinProcessValueLimitParameter)x).SetBaseLimits(_limiterDescription))
            .WithSourceParameter<AnalogOutputMaxProcessValueParameter>();

        // Shown in millimetres, whatever unit the output itself uses.
        DeviceModel.AttachParameter<AnalogOutputMinProcessValueParameter>()
            .WithVariableId("V_Output_2PointScaler")
            .WithSubIndex(2)
            .WithTitle("Min. distance")
            .WithLimiterProvidingParameter<CalculatedAnalogMinProcessValueLimitParameter>()
            .WithUnit(Unit.Millimeter);

        // Minimum output value limit: it uses the maximum output value as its source and has the
        // same scale factor as the value it limits.
        AttachParameter<CalculatedAnalogMinValueLimitParameter>()
            .WithInitializer(x => ((CalculatedAnalogMinValueLimitParameter)x).SetBaseLimits(_limiterDescription))
            .WithSourceParameter<AnalogOutputMaxValueLongParameter>()
            .WithFactor(AnalogOutputScaleFactor);

        // Subindex 3 of the same variable, shown in the output unit passed to the constructor.
        DeviceModel.AttachParameter<AnalogOutputMinValueLongParameter>()
            .WithVariableId("V_Output_2PointScaler")
            .WithSubIndex(3)
            .WithFactor(AnalogOutputScaleFactor)
            .WithTitle("Min. " + outputUnit)
            .WithLimiterProvidingParameter<CalculatedAnalogMinValueLimitParameter>()
            .WithUnit(_outputUnit);
        
        // Maximum distance limit: it takes the minimum distance as its source, which mirrors the
        // minimum limit above.
        AttachParameter<CalculatedAnalogMaxProcessValueLimitParameter>()
            .WithInitializer(x => ((CalculatedAnalogMaxProcessValueLimitParameter)x).SetBaseLimits(_limiterDescription))
            .WithSourceParameter<AnalogOutputMinProcessValueParameter>();

        DeviceModel.AttachParameter<AnalogOutputMaxProcessValueParameter>()
            .WithVariableId("V_Output_2PointScaler")
            .WithSubIndex(4)
            .WithTitle("Max. distance")
            .WithLimiterProvidingParameter<CalculatedAnalogMaxProcessValueLimitParameter>()
            .WithUnit(Unit.Millimeter);
        
        // Maximum output value limit: it takes the minimum output value as its source and uses the
        // shared scale factor.
        AttachParameter<CalculatedAnalogMaxValueLimitParameter>()
            .WithInitializer(x => ((CalculatedAnalogMaxValueLimitParameter)x).SetBaseLimits(_limiterDescription))
            .WithSourceParameter<AnalogOutputMinValueLongParameter>()
            .WithFactor(AnalogOutputScaleFactor);

        DeviceModel.AttachParameter<AnalogOutputMaxValueLongParameter>()
            .WithVariableId("V_Output_2PointScaler")
            .WithSubIndex(5)
            .WithTitle("Max. " + outputUnit)
            .WithFactor(AnalogOutputScaleFactor)
            .WithLimiterProvidingParameter<CalculatedAnalogMaxValueLimitParameter>()
            .WithUnit(_outputUnit);
        
        // When the flag is true, the alarm mode parameter is attached with its default settings.
        // When it is false, it is bound to V_AnalogSettings and raw values 1, 2 and 4 are mapped
        // to the Enabled, Freeze and FreezeAndDisable states.
        if (_withAlarmModeFreeze) DeviceModel.AttachParameter<AnalogOutputAlarmModeParameter>();
        else
            DeviceModel.AttachParameter<AnalogOutputAlarmModeParameter>()
                .WithVariableId("V_AnalogSettings")
                .WithOverwritingStates(
                    new List<DeviceState>
                    {
                        new(1, AnalogOutputAlarmModeParameter.States.Enabled),
                        new(2, AnalogOutputAlarmModeParameter.States.Freeze),
                        new(4, AnalogOutputAlarmModeParameter.States.FreezeAndDisable)
                    });
    }
}
