/*
 * Defines the device model shared by the PADxx variants, built on DeviceModelBase through four
 * override hooks. The hooks attach signals bound to process-data sub-indices, a factory reset
 * command, parameters for two switching channels plus LED, curve-point, graph and device-state
 * settings, and one validator. Most attachments return a fluent builder that is chained to
 * override ids, titles, units, factors or state tables, and the result is discarded. Public
 * constants expose the number formats, value ranges and unit for the measurement and accumulated
 * values.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Accumulated;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.PADxx.SpecificParameters;

namespace Ralrarex.Plugins.Sensors.PADxx;

public abstract class PADxxDeviceModelBase : DeviceModelBase, IPADxxDeviceModel
{
    /// <summary>
    /// The measurement value is shown with one decimal, which lines up with the 0.1 factor applied
    /// to its signal and to the edge and middle-point parameters below.
    /// </summary>
    public const NumberFormat MeasurementValueNumberFormat = NumberFormat.OneDecimal;
    public const NumberFormat AccumulatedValueNumberFormat = NumberFormat.Default;

    /// <summary>
    /// The measurement range runs from 0 to 100 in mg/m³. The accumulated range runs from -2000 to
    /// 11000, so it allows negative values.
    /// </summary>
    public const double MeasurementValueMinRange = 0;
    public const double MeasurementValueMaxRange = 100;
    public const double AccumulatedValueMinRange = -2000;
    public const double AccumulatedValueMaxRange = 11000;

    public const Unit MeasurementValueUnit = Unit.Mg_Per_M3;

    protected PADxxDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected override void AttachSignals()
    {
        AttachSignal<ShortCircuitStateSignal>();
        AttachSignal<AccumulatedSw1ValueSignal>();
        AttachSignal<AccumulatedSw2ValueSignal>();

        // These four signals are pinned to process-data-in sub-indices 2 through 5. The two switch
        // states also get readable titles.
        _ = AttachSignal<QualityBitStateSignal>().WithId("PI_ProcessDataIn_SubIndex2");
        _ = AttachSignal<Ssc1StateSignal>().WithTitle("Switch 1 state").WithId("PI_ProcessDataIn_SubIndex3");
        _ = AttachSignal<Ssc2StateSignal>().WithTitle("Switch 2 state").WithId("PI_ProcessDataIn_SubIndex4");
        // The measurement signal carries the mg/m³ unit and a 0.1 factor.
        _ = AttachSignal<MeasurementValueSignal>().WithId("PI_ProcessDataIn_SubIndex5").WithUnit(MeasurementValueUnit).WithFactor(0.1f);
    }

    protected override void AttachCommands()
    {
        AttachCommand<FactoryResetCommand>();
    }

    protected override void AttachParameters()
    {
        AttachParameter<Ssc1OutputLogicParameter>();
        AttachParameter<Ssc1SensitivityParameter>();
        // The overwriting-state table maps raw value 0 to High and raw value 1 to Low for switch
        // 1's output logic variable.
        _ = AttachParameter<Ssc1PolarityParameter>()
            .WithVariableId("V_Switch1_Output_Logic")
            .WithOverwritingStates([
                new(0, PolarityParameterBase.States.High, null),
                new(1, PolarityParameterBase.States.Low, null)
            ]);

        // Both set-point parameters bind to V_AirTrigger. Sub-index 4 selects switch 1's
        // threshold, while switch 2 uses sub-index 14.
        _ = AttachParameter<Ssc1SetPoint1Parameter>()
            .WithVariableId("V_AirTrigger")
            .WithSubIndex(4)
            .WithTitle("Threshold");

        // Switch 1 and switch 2 release delays both use the variable id V_Switch_Release_Delay,
        // and neither sets a sub-index.
        _ = AttachParameter<Ssc1ReleaseDelayParameter>()
            .WithVariableId("V_Switch_Release_Delay");

        AttachParameter<Ssc2SensitivityParameter>();
        AttachParameter<Ssc2OutputLogicParameter>();
        // Switch 2 uses the same 0 = High, 1 = Low polarity mapping as switch 1, on its own
        // output-logic variable.
        _ = AttachParameter<Ssc2PolarityParameter>()
            .WithVariableId("V_Switch2_Output_Logic")
            .WithOverwritingStates([
                new(0, PolarityParameterBase.States.High, null),
                new(1, PolarityParameterBase.States.Low, null)
            ]);

        _ = AttachParameter<Ssc2SetPoint1Parameter>()
            .WithVariableId("V_AirTrigger")
            .WithSubIndex(14)
            .WithTitle("Threshold");

        _ = AttachParameter<Ssc2ReleaseDelayParameter>()
            .WithVariableId("V_Switch_Release_Delay");

        AttachParameter<LedStatusParameter>();

        // The low edge, high edge and middle point are scaled by 0.1, the same factor as the
        // measurement signal.
        _ = AttachParameter<LowEdgeParameter>().WithFactor(0.1f);
        _ = AttachParameter<HighEdgeParameter>().WithFactor(0.1f);
        _ = AttachParameter<MiddlePointParameter>().WithFactor(0.1f);

        _ = AttachParameter<AmplitudeParameter>().WithVariableId("V_3PointGraph");
        // The amplitude and the long graph parameter share V_3PointGraph. Only the graph is scaled
        // by 0.1 and refreshed on a 1000 ms interval.
        _ = AttachParameter<GraphParameterLong>().WithVariableId("V_3PointGraph").WithFactor(0.1).WithUpdateIntervalMs(1000);

        // The device-state table maps raw values 0 to 4, in order, to OK, out of specification,
        // functional check, maintenance required and failure.
        _ = AttachParameter<DeviceStateParameter>()
            .WithOverwritingStates([
            new(0, DeviceStateParameter.States.DeviceIsOk, null),
            new(1, DeviceStateParameter.States.OutOfSpecification, null),
            new(2, DeviceStateParameter.States.FunctionalCheck, null),
            new(3, DeviceStateParameter.States.MaintenanceRequired, null),
            new(4, DeviceStateParameter.States.Failure, null),
        ]);
    }

    protected override void AttachValidators()
    {
        // A single IoddValidator is attached, built with the arguments 1, 0 and 0.
        AttachValidator(new IoddValidator(1, 0, 0));
    }
}
