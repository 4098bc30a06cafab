/*
 * Defines the abstract device model shared by OM60 sensors. It fills in the hooks it overrides
 * from DeviceModelBase, and it never calls them itself, so when they run is decided there. Those
 * hooks register process-data signals, a line-profile blob, commands, parameters and one
 * validator. Each item is bound to device variables, subindices, units and factors through chained
 * builder calls. Enumerated parameters get overwriting states that pair raw device codes with
 * named states, and every WithFactor call shares BaseFactor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.ApplicationSpecificProfiles;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Median;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Precision;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time.Operation;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.OM60;

public abstract class OM60DeviceModelBase : DeviceModelBase
{
    /// <summary>
    /// Both constants are public const, so their values are compiled into any assembly that
    /// references them, and those assemblies must be rebuilt after a change. BaseFactor is the only
    /// value passed to WithFactor in this class, so changing it rescales the distance signal and
    /// every millimetre parameter together.
    /// </summary>
    public const Unit DistanceUnit = Unit.Millimeter;
    public const int BaseFactor = 1000;

    /// <summary>
    /// Constructor without a sensor, reachable only inside this assembly; it hands the three
    /// collaborators straight to the base.
    /// </summary>
    internal OM60DeviceModelBase(
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer) : base(variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Constructor for derived models that are bound to a sensor; it adds nothing beyond the base
    /// constructor.
    /// </summary>
    protected OM60DeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer) : base(
        sensor,
        variableSyncManager,
        deviceCommandFactory,
        builderContainer)
    {
    }

    /// <summary>
    /// Assigned only in AttachBlobs, so it stays null until that hook has run; the private setter
    /// keeps outside code from replacing it.
    /// </summary>
    public BlobData LineProfileBlob { get; private set; }

    /// <summary>
    /// Turns a byte array into chart points with X equal to the array index and Y equal to the byte
    /// value. For example, data {10, 200} gives (0, 10) and (1, 200). An empty array yields an
    /// empty list, and null yields an empty sequence rather than null, so callers can enumerate the
    /// result without a check.
    /// </summary>
    public IEnumerable<Point> ConvertDataToPoints(byte[] data, bool isLittleEndian)
    {
        if (data == null)
        {
            return Enumerable.Empty<Point>();
        }

        var points = new List<Point>();
        for (var i = 0; i < data.Length; i++)
        {
            // Each byte is read on its own as an unsigned value from 0 to 255 and widened to
            // double; no bytes are combined and no factor is applied.
            double value = data[i];
            points.Add(new Point(i, value));
        }

        return points;
    }

    protected override void AttachSignals()
    {
        // The distance signal is the only signal given a factor, and it uses the same BaseFactor
        // as the millimetre parameters below, so process values and limits stay on one scale.
        AttachSignal<DistanceValueSignal>().WithFactor(BaseFactor).WithTitle("Process value");

        // The following ids bind each state signal to one process-data-in subindex by name; a typo
        // there is not caught in this class.
        AttachSignal<AlarmStateSignal>().WithId("PI_ProcessDataIn_SubIndex21");

        AttachSignal<QualityBitStateSignal>().WithId("PI_ProcessDataIn_SubIndex22");

        // SSC1 reads subindex 24 and SSC2 reads subindex 23, so the numbering runs opposite to the
        // channel order; keep this pairing when editing either line.
        AttachSignal<Ssc1StateSignal>().WithId("PI_ProcessDataIn_SubIndex24");

        AttachSignal<Ssc2StateSignal>().WithId("PI_ProcessDataIn_SubIndex23");

        // This signal is bound to process data out (PO), unlike the input signals above.
        AttachSignal<LaserStatePdoSignal>().WithId("PO_ProcessDataOut_SubIndex8");
    }

    protected override void AttachBlobs()
    {
        // AddItem registers the blob with the model and returns it, and the same instance is kept
        // in LineProfileBlob so callers can reach it directly.
        this.LineProfileBlob = this.AddItem(new BlobData(-4096, false));
    }

    protected override void AttachCommands()
    {
        AttachCommand<FactoryResetCommand>();
        AttachCommand<ApplicationResetCommand>();
        AttachCommand<BackToBoxResetCommand>();

        AttachCommand<LocatorStartCommand>();
        AttachCommand<LocatorStopCommand>();

        AttachCommand<StaticTeachSetPoint1Command>();
        AttachCommand<StaticTeachSetPoint2Command>();

        // The dependency links this command to the zero-position parameter, which is attached in
        // AttachParameters with the same factor as the distance signal.
        AttachCommand<TeachZeroPositionCommand>()
            .WithDependentParameter<ZeroPositionFloatParameter>();

        // Both output-point parameters are listed as dependents because the command changes the
        // analog output scale that they describe.
        AttachCommand<SetAnalogOutScaleToMaxCommand>()
            .WithDependentParameter<MinOutputPointParameter>()
            .WithDependentParameter<MaxOutputPointParameter>();

        // The base commands are attached after the OM60-specific ones, so the commands above come
        // first in attach order.
        base.AttachCommands();
    }

    protected override void AttachParameters()
    {
        AttachParameter<MdcMinRangeFloatParameter>();
        AttachParameter<MdcMaxRangeFloatParameter>();

        // The unit code and the scale exponent below share the V_MDC_Descriptor variable. Raw code
        // 1010 maps to metres and 1013 to millimetres.
        AttachParameter<MdcUnitCodeParameter>().WithVariableId("V_MDC_Descriptor").WithOverwritingStates(
            new List<DeviceState>()
            {
                new(1010, Unit.Meter),
                new(1013, Unit.Millimeter),
            });

        AttachParameter<MdcScaleExponentParameter>()
            .WithVariableId("V_MDC_Descriptor");

        // Raw codes 0 to 3 select the four switch modes; the same table is repeated for SSC2 and
        // must be kept in step with it.
        AttachParameter<Ssc1SwitchModeParameter>().WithOverwritingStates(new[]
        {
            new DeviceState(0, SscSwitchModeParameterBase.States.NormallyOpen),
            new DeviceState(1, SscSwitchModeParameterBase.States.Thermal),
            new DeviceState(2, SscSwitchModeParameterBase.States.NormallyClosed),
            new DeviceState(3, SscSwitchModeParameterBase.States.Diode)
        });

        AttachParameter<Ssc1PolarityParameter>().WithOverwritingStates(new[]
        {
            new DeviceState(0, PolarityParameterBase.States.NormallyOpen),
            new DeviceState(1, PolarityParameterBase.States.NormallyClosed)
        });

        // Both SSC1 set points read from V_SSC1_Param and use BaseFactor with millimetres,
        // matching the distance signal they are compared against.
        AttachParameter<Ssc1SetPoint1FloatParameter>()
            .WithVariableId("V_SSC1_Param")
            .WithFactor(BaseFactor)
            .WithUnit(Unit.Millimeter);

        AttachParameter<Ssc1SetPoint2FloatParameter>()
            .WithVariableId("V_SSC1_Param")
            .WithFactor(BaseFactor)
            .WithUnit(Unit.Millimeter);

        // The hysteresis width sits at subindex 3 of V_SSC1_Config and is shown in hexadecimal,
        // while still being scaled by BaseFactor.
        AttachParameter<Ssc1HysteresisWidthFloatParameter>()
            .WithUnit(Unit.Millimeter)
            .WithFactor(BaseFactor)
            .WithVariableId("V_SSC1_Config")
            .WithNumberFormat(NumberFormat.HexaDecimal)
            .WithSubIndex(3);

        AttachParameter<Ssc2SwitchModeParameter>().WithOverwritingStates(new[]
        {
            new DeviceState(0, SscSwitchModeParameterBase.States.NormallyOpen),
            new DeviceState(1, SscSwitchModeParameterBase.States.Thermal),
            new DeviceState(2, SscSwitchModeParameterBase.States.NormallyClosed),
            new DeviceState(3, SscSwitchModeParameterBase.States.Diode)
        });

        AttachParameter<Ssc2PolarityParameter>().WithOverwritingStates(new[]
        {
            new DeviceState(0, PolarityParameterBase.States.NormallyOpen),
            new DeviceState(1, PolarityParameterBase.States.NormallyClosed)
        });

        AttachParameter<Ssc2SetPoint1FloatParameter>()
            .WithVariableId("V_SSC2_Param")
            .WithFactor(BaseFactor)
            .WithUnit(Unit.Millimeter);

        AttachParameter<Ssc2SetPoint2FloatParameter>()
            .WithVariableId("V_SSC2_Param")
            .WithFactor(BaseFactor)
            .WithUnit(Unit.Millimeter);

        AttachParameter<Ssc2HysteresisWidthFloatParameter>()
            .WithUnit(Unit.Millimeter)
            .WithFactor(BaseFactor)
            .WithVariableId("V_SSC2_Config")
            .WithNumberFormat(NumberFormat.HexaDecimal)
            .WithSubIndex(3);

        // The teach selection has codes 1 and 2 for the two channels, and there is no state for 0.
        AttachParameter<TeachChannelSelectionParameter>()
            .WithVariableId("V_SSP_TeachSelect")
            .WithSubIndex(1)
            .WithOverwritingStates(new[]
            {
                new DeviceState(1, TeachChannelSelectionParameter.States.Channel1),
                new DeviceState(2, TeachChannelSelectionParameter.States.Channel2)
            });

        AttachParameter<TeachStateParameter>()
            .WithVariableId("V_SSP_TeachResult")
            .WithSubIndex(1);

        // This is the parameter that TeachZeroPositionCommand depends on; it shares BaseFactor so
        // the taught offset is on the same scale as the distance.
        AttachParameter<ZeroPositionFloatParameter>()
            .WithFactor(BaseFactor)
            .WithVariableId("V_SSP_ZeroPosition");

        AttachParameter<NearRangeParameter>()
            .WithUnit(Unit.Millimeter)
            .WithFactor(BaseFactor)
            .WithTitle("Lower limit");

        AttachParameter<FarRangeParameter>()
            .WithUnit(Unit.Millimeter)
            .WithFactor(BaseFactor)
            .WithTitle("Upper limit");

        // The precision filter, sampling mode, sampling time and both filter lengths all read from
        // V_OperationModes, and only the two filter lengths name a subindex (8 and 9).
        AttachParameter<PrecisionFilterParameter>().WithVariableId("V_OperationModes")
            .WithOverwritingStates(new[]
            {
                new DeviceState(0, PrecisionFilterParameter.States.Precise),
                new DeviceState(1, PrecisionFilterParameter.States.Fast),
                new DeviceState(2, PrecisionFilterParameter.States.Standard),
                new DeviceState(3, PrecisionFilterParameter.States.UserDefined),
                new DeviceState(4, PrecisionFilterParameter.States.UserDefinedLocator)
            });

        // Sampling codes are not contiguous: 2 is point-based only, 0 is point-based and 5 is
        // time-based.
        AttachParameter<SamplingModeParameter>().WithVariableId("V_OperationModes")
            .WithOverwritingStates(new[]
            {
                new DeviceState(2, SamplingModeParameter.States.PointBasedOnly),
                new DeviceState(0, SamplingModeParameter.States.PointBased),
                new DeviceState(5, SamplingModeParameter.States.TimeBased)
            });

        AttachParameter<SamplingTimeParameter>()
            .WithVariableId("V_OperationModes")
            .WithUnit(Unit.Second);

        AttachParameter<FilterMedianLengthParameter>()
            .WithVariableId("V_OperationModes")
            .WithSubIndex(8)
            .WithTitle("Median length");

        AttachParameter<AverageFilterLengthParameter>()
            .WithVariableId("V_OperationModes")
            .WithSubIndex(9)
            .WithTitle("Average length");

        // The dropout behaviour codes are 1, 2 and 4.
        AttachParameter<DropoutBehaviourParameter>()
            .WithVariableId("V_AnalogOutputSettings")
            .WithOverwritingStates(new DeviceState[]
            {
                new(1, DropoutBehaviourParameter.States.LastValid),
                new(2, DropoutBehaviourParameter.States.ZeroValue),
                new(4, DropoutBehaviourParameter.States.ScaleEnd)
            });

        // Code 1 maps to a linear characteristic and code 0 to an invalid one.
        AttachParameter<OutputCharacteristicParameter>()
            .WithVariableId("V_AnalogOutputScale")
            .WithOverwritingStates(new DeviceState[]
            {
                new(1, OutputCharacteristicParameter.States.Linear),
                new(0, OutputCharacteristicParameter.States.Invalid)
            });

        // The lower and upper output points share V_AnalogOutputScale with the characteristic
        // above, and they are the dependents of SetAnalogOutScaleToMaxCommand.
        AttachParameter<MinOutputPointParameter>()
            .WithVariableId("V_AnalogOutputScale")
            .WithTitle("Lower limit")
            .WithFactor(BaseFactor)
            .WithUnit(Unit.Millimeter);

        AttachParameter<MaxOutputPointParameter>()
            .WithVariableId("V_AnalogOutputScale")
            .WithTitle("Upper limit")
            .WithFactor(BaseFactor)
            .WithUnit(Unit.Millimeter);

        AttachParameter<DropoutTimeParameter>()
            .WithVariableId("V_ProcessValueDisruptionFilter")
            .WithUnit(Unit.Millisecond);

        // Output 1 reads subindex 2 of V_DIDOSettings and accepts codes 100, 200 and 101, a
        // different code set from output 2 below.
        AttachParameter<DigitalOutput1SourceParameter>()
            .WithVariableId("V_DIDOSettings")
            .WithSubIndex(2)
            .WithTitle("Output signal source")
            .WithOverwritingStates(new[]
            {
                new DeviceState(100, DigitalOutputSourceParameterBase.States.DataValid),
                new DeviceState(200, DigitalOutputSourceParameterBase.States.SwitchingOutput1),
                new DeviceState(101, DigitalOutputSourceParameterBase.States.Ssc1)
            });

        // Output 2 shares V_DIDOSettings but names no subindex, and its only codes are 1 and 3.
        AttachParameter<DigitalOutput2SourceParameter>()
            .WithVariableId("V_DIDOSettings")
            .WithTitle("Output signal source")
            .WithOverwritingStates(new[]
            {
                new DeviceState(1, DigitalOutputSourceParameterBase.States.DigitalInput),
                new DeviceState(3, DigitalOutputSourceParameterBase.States.ExtendedScaling)
            });

        AttachParameter<MeasurementRateParameter>();

        AttachParameter<ResponseDelayParameter>();

        // The exposure reserve reads V_QualityValue, and the quality level parameter below is
        // registered next to it.
        AttachParameter<ExposureReserveParameter>()
            .WithVariableId("V_QualityValue");

        // This type is named by its full namespace because it lives in a Parameter namespace that
        // the usings above do not import.
        AttachParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.ExposureReserve.QualityLevelParameter>();

        AttachParameter<DeviceStateParameter>();

        AttachParameter<DetailedDeviceStateParameter>();

        AttachParameter<OperationTimePowerUpParameter>();

        AttachParameter<OperationTimeLifeTimeParameter>();

        // The device temperature reads V_Temperature, while the maximum temperature below gets
        // only a Celsius unit and keeps the builder's default variable binding.
        AttachParameter<DeviceTemperatureParameter>()
            .WithVariableId("V_Temperature");

        AttachParameter<TemperatureOperationTimeMaxParameter>()
            .WithUnit(Unit.Celsius);
    }

    protected override void AttachValidators()
    {
        // This is the only validator this class attaches.
        this.AttachValidator(new IoddValidator(0x01, 0x00, 0x00));
    }
}
