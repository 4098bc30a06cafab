/*
 * Builds the GCAxx device model by declaring which signals and parameters DeviceModelBase
 * attaches, and gates every slope item on whether the device can read the 16-bit longitudinal or
 * lateral slope variable. Position and speed signals, a length preset, and the direction,
 * resolution, error and temperature parameters are attached on every device. Their scale factor
 * and number format come from provider parameters attached in the same method. Slope settings come
 * in 16-bit and 32-bit pairs that name each other as dependents, and the slope values scale
 * through the resolution parameter at 6800. The class also holds a 16-or-32-bit selection and
 * raises an event when that selection changes.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.GCAxx.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Slope;

namespace Ralrarex.Plugins.Sensors.GCAxx;

/// <summary>
/// Not sealed, so variant models derive from it unchanged; the selection property and its change
/// event below satisfy the implemented interface.
/// </summary>
public class GCAxxDeviceModelBase : DeviceModelBase, IDeviceSupport16Or32BitParameter
{
    #region Fields

    public const double FixedPositionResolutionValue = 0.1;
    public const double FixedSpeedResolutionValue = 1.0;
    /// <summary>
    /// Backing store for Parameter16Or32BitSelection; it holds the enum's default value until a
    /// caller sets it.
    /// </summary>
    private Parameter16Or32BitSelection _parameter16Or32BitSelection;

    #endregion

    #region Constructors

    public GCAxxDeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(
            sensor,
            variableSyncManager,
            deviceCommandFactory,
            builderContainer)
    {
    }

    #endregion

    #region IDeviceSupport16Or32BitParameter Members

    /// <summary>
    /// Raised only from the setter below, with this model as sender and EventArgs.Empty, and only
    /// when the stored selection really changes.
    /// </summary>
    public event EventHandler Parameter16Or32BitSelectionChanged;

    public Parameter16Or32BitSelection Parameter16Or32BitSelection
    {
        get => _parameter16Or32BitSelection;

        set
        {
            // Assigning the current value again returns early, so subscribers get no notice of a
            // no-op set.
            if (_parameter16Or32BitSelection == value)
            {
                return;
            }

            _parameter16Or32BitSelection = value;

            Parameter16Or32BitSelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Expression-bodied, so every read calls CanReadParameter again on the 16-bit longitudinal
    /// slope variable; AttachSignals and AttachParameters each read it more than once.
    /// </summary>
    public bool HasLongitudinalSlope => CanReadParameter("6810_Slope Long 16bit", 0);

    /// <summary>
    /// Same check for the lateral side, and only the 16-bit lateral variable is probed; it decides
    /// whether the lateral signal and the shared ResolutionParameter are attached.
    /// </summary>
    public bool HasLateralSlope => CanReadParameter("6820_Slope lateral 16bit", 0);

    #endregion

    #region Methods

    /// <summary>
    /// Registers signals by type; each factor or format provider named here is also attached in
    /// AttachParameters, the two attribute providers always and ResolutionParameter under the same
    /// slope checks.
    /// </summary>
    protected override void AttachSignals()
    {
        // specific signals
        AttachSignal<PositionValueSignal>()
            .WithId("6020_01_Length channel 1 value")
            .WithFactorProvidingParameter<PositionSignalAttributesProvidingParameter>()
            .WithNumberFormatProvidingParameter<PositionSignalAttributesProvidingParameter>()
            .WithUnit(Unit.Meter);

        // Speed value at 6030 sub-index 1, scaled through the speed attributes provider rather
        // than the position one, and given no unit here.
        AttachSignal<SpeedValueSignal>()
            .WithId("6030_01_Channel 1 speed value")
            .WithFactorProvidingParameter<SpeedSignalAttributesProvidingParameter>()
            .WithNumberFormatProvidingParameter<SpeedSignalAttributesProvidingParameter>();

        // configurable inclination signal
        if (HasLongitudinalSlope)
        {
            // Both widths of the longitudinal slope are attached once the 16-bit variable is
            // readable; the 32-bit variable at 6910 is not checked on its own.
            AttachSignal<SlopeLongitudinal16Signal>()
                .WithId("6810_Slope Long 16bit")
                .WithFactorProvidingParameter<ResolutionParameter>()
                .WithNumberFormatProvidingParameter<ResolutionParameter>();

            AttachSignal<SlopeLongitudinal32Signal>()
                .WithId("6910_Slope Long 32bit")
                .WithFactorProvidingParameter<ResolutionParameter>()
                .WithNumberFormatProvidingParameter<ResolutionParameter>();
        }

        if (HasLateralSlope)
        {
            // Only the 16-bit width, the variable the support check reads. It scales through
            // ResolutionParameter, which AttachParameters attaches whenever a lateral slope exists.
            AttachSignal<SlopeLateral16Signal>()
                .WithId("6820_Slope lateral 16bit")
                .WithFactorProvidingParameter<ResolutionParameter>()
                .WithNumberFormatProvidingParameter<ResolutionParameter>();
        }
    }

    /// <summary>
    /// No device commands are attached for this model family.
    /// </summary>
    protected override void AttachCommands()
    {
    }

    protected override void AttachParameters()
    {
        // Attached on every device, whatever its slope support.
        AttachParameter<ErrorRegisterParameter>();

        // Configurable inclination parameter
        if (HasLongitudinalSlope || HasLateralSlope)
        {
            AttachParameter<ResolutionParameter>().WithVariableId("6800_Resolution");
        }

        if (HasLongitudinalSlope)
        {
            // Each longitudinal setting is attached as a 16-bit and a 32-bit parameter (6911
            // mirrors 6811, 6912 mirrors 6812 and so on), and each of the two names its twin as a
            // dependent.
            AttachParameter<SlopeLongitudinal16OperatingParameterParameter>()
                .WithVariableId("6811_Slope long operating parameter")
                .WithDependentParameter<SlopeLongitudinal32OperatingParameterParameter>();

            AttachParameter<SlopeLongitudinal32OperatingParameterParameter>()
                .WithVariableId("6911_Slope long operating parameter")
                .WithDependentParameter<SlopeLongitudinal16OperatingParameterParameter>();

            // The presets also list both offset parameters as dependents; the plain offsets at
            // 6813/6913 take no resolution scaling, unlike the presets and the differential
            // offsets.
            AttachParameter<SlopeLongitudinal16PresetParameter>()
                .WithVariableId("6812_Slope long 16bit preset value")
                .WithDependentParameter<SlopeLongitudinal32PresetParameter>()
                .WithDependentParameter<SlopeLongitudinal16OffsetParameter>()
                .WithDependentParameter<SlopeLongitudinal32OffsetParameter>()
                .WithNumberFormatProvidingParameter<ResolutionParameter>()
                .WithFactorProvidingParameter<ResolutionParameter>();

            AttachParameter<SlopeLongitudinal32PresetParameter>()
                .WithVariableId("6912_Slope long 32bit preset value")
                .WithDependentParameter<SlopeLongitudinal16PresetParameter>()
                .WithDependentParameter<SlopeLongitudinal16OffsetParameter>()
                .WithDependentParameter<SlopeLongitudinal32OffsetParameter>()
                .WithNumberFormatProvidingParameter<ResolutionParameter>()
                .WithFactorProvidingParameter<ResolutionParameter>();

            AttachParameter<SlopeLongitudinal16OffsetParameter>()
                .WithVariableId("6813_Slope long 16bit offset")
                .WithDependentParameter<SlopeLongitudinal32OffsetParameter>();

            AttachParameter<SlopeLongitudinal32OffsetParameter>()
                .WithVariableId("6913_Slope long 32bit offset")
                .WithDependentParameter<SlopeLongitudinal16OffsetParameter>();

            AttachParameter<DifferentialSlopeLongitudinal16OffsetParameter>()
                .WithVariableId("6814_Differential slope long 16bit offset")
                .WithDependentParameter<DifferentialSlopeLongitudinal32OffsetParameter>()
                .WithNumberFormatProvidingParameter<ResolutionParameter>()
                .WithFactorProvidingParameter<ResolutionParameter>();

            AttachParameter<DifferentialSlopeLongitudinal32OffsetParameter>()
                .WithVariableId("6914_Differential slope long 32bit offset")
                .WithDependentParameter<DifferentialSlopeLongitudinal16OffsetParameter>()
                .WithNumberFormatProvidingParameter<ResolutionParameter>()
                .WithFactorProvidingParameter<ResolutionParameter>();

            // Angle filter setting at 2603, attached only with longitudinal support; a
            // lateral-only device gets no slope parameter other than ResolutionParameter.
            AttachParameter<FilterCutoffFrequencyParameter>()
                .WithVariableId("2603_Angle Filter strength");
        }

        _ = HasLateralSlope;

        // The error field, error count and device temperature at 6E11 are attached on every
        // device.
        AttachParameter<PredefinedErrorFieldParameter>();
        AttachParameter<NumberOfErrorsParameter>();

        AttachParameter<DeviceTemperatureLongParameter>()
            .WithVariableId("6E11_Device temperature");

        // The two direction parameters name each other as dependents, in the same way as the
        // 16/32-bit slope pairs.
        AttachParameter<PositionDirectionParameter>()
            .WithDependentParameter<LorsavoPositionDirectionParameter>();
        AttachParameter<LorsavoPositionDirectionParameter>()
            .WithDependentParameter<PositionDirectionParameter>();

        AttachParameter<PositionResolutionParameter>();
        AttachParameter<SpeedResolutionParameter>();

        // Length preset at 6010 sub-index 1, in meters with tooltip 6010h-1; it takes factor and
        // format from the same provider as the position signal at 6020, so the preset and the
        // position value share one scale.
        AttachParameter<PresetParameter>()
            .WithVariableId("6010_Length preset values")
            .WithSubIndex(1)
            .WithTitle("Preset value")
            .WithToolTip("6010h-1")
            .WithUnit(Unit.Meter)
            .WithFactorProvidingParameter<PositionSignalAttributesProvidingParameter>()
            .WithNumberFormatProvidingParameter<PositionSignalAttributesProvidingParameter>();

        // Attached last although the position signal, the preset and the speed signal reference
        // them earlier; those references name the provider types, not instances.
        AttachParameter<PositionSignalAttributesProvidingParameter>();
        AttachParameter<SpeedSignalAttributesProvidingParameter>();
    }

    #endregion
}
