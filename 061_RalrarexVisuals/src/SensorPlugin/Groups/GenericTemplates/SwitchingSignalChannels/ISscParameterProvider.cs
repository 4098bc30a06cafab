/*
 * Gives switching signal channel views the device parameters they configure: set points, switch
 * mode, polarity, hysteresis, response and release delays, minimum pulse duration, SSC4 options,
 * reflector settings and the process value unit. Availability flags and IsAssigned checks report
 * whether the device model supplies a parameter, and Get methods return the typed parameter
 * objects.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

/// <summary>
/// Disposable, so whoever creates the provider is responsible for disposing it.
/// </summary>
public interface ISscParameterProvider : IDisposable {
    /// <summary>
    /// Raised with ProcessValueUnitChangedEventArgs when the process value unit changes;
    /// GetUnitFromProcessValueUnitParameter returns the current unit.
    /// </summary>
    event EventHandler<ProcessValueUnitChangedEventArgs> ProcessValueUnitChanged;
    /// <summary>
    /// The properties from here on answer grouped questions, such as whether at least one reflector
    /// parameter is present.
    /// </summary>
    bool MinOneReflectorParameterIsAssigned { get; }
    bool ReflectorSensitivityParameterIsAssigned { get; }
    bool ReflectorSensitivityHysteresisParameterIsAssigned { get; }
    bool Ssc4AutoResetModeParameterIsAssigned { get; }
    /// <summary>
    /// Combines two conditions in one flag: the SSC4 source selection parameter is assigned and the
    /// SSC type is Ssc4.
    /// </summary>
    bool Ssc4SourceSelectionParameterIsAssignedAndSscTypeIsSsc4 { get; }
    bool MinOneHysteresisParameterIsAssigned { get; }
    bool PulseDurationEnableOrModeParameterIsAssigned { get; }
    bool ResponseOrReleaseDelayEnableParameterIsAssigned { get; }
    bool ResponseOrReleaseDelayParameterIsAssigned { get; }
    bool ProcessValueUnitParameterIsAssigned { get; }
    /// <summary>
    /// From here the per-parameter checks are methods, and each pairs by name with a Get method
    /// below.
    /// </summary>
    bool ReflectorPositionParameterIsAssigned();
    bool ReflectorToleranceParameterIsAssigned();
    bool SscHysteresisWidthParameterIsAssigned();
    bool SscHysteresisWidthModeParameterIsAssigned();
    bool SscHysteresisAlignmentModeParameterIsAssigned();
    bool SscMinPulseDurationModeParameterIsAssigned();
    bool SscMinPulseDurationEnableParameterIsAssigned();
    bool SscResponseDelayParameterIsAssigned();
    bool SscResponseDelayEnableParameterIsAssigned();
    bool SscReleaseDelayParameterIsAssigned();
    bool SscReleaseDelayEnableParameterIsAssigned();
    bool SscSetPoint2ParameterIsAssigned();
    bool SscMinPulseDurationParameterIsAssigned();
    bool SwitchModeParameterIsAssigned();
    /// <summary>
    /// Returns the teach channel selection as its nested States enum value rather than as a
    /// parameter object.
    /// </summary>
    TeachChannelSelectionParameter.States GetTeachChannelSelectionState();
    ISscSwitchModeParameter GetSwitchModeParameter();
    ISscSetPointParameter GetSetPoint1Parameter();
    ISscSetPointParameter GetSetPoint2Parameter();
    ISscHysteresisWidthParameter GetSscHysteresisWidthParameter();
    ISscHysteresisAlignmentModeParameter GetSscHysteresisAlignmentModeParameter();
    ISscHysteresisWidthModeParameter GetSscHysteresisWidthModeParameter();
    /// <summary>
    /// Polarity, like set point 1 and the teach channel state, has no IsAssigned check in this
    /// interface.
    /// </summary>
    IPolarityParameter GetSscPolarityParameter();
    ISscResponseDelayParameter GetSscResponseDelayParameter();
    ISscReleaseDelayParameter GetSscReleaseDelayParameter();
    ISscPulseDurationModeParameter GetSscMinPulseDurationModeParameter();
    ISscPulseDurationParameter GetSscMinPulseDurationParameter();
    ISscMinPulseDurationEnabledParameter GetSscMinPulseDurationEnableParameter();
    ISscReleaseDelayEnabledParameter GetSscReleaseDelayEnableParameter();
    ISscResponseDelayEnabledParameter GetSscResponseDelayEnableParameter();
    ISsc4AutoResetModeParameter GetSsc4AutoResetModeParameter();
    ISsc4SourceSelectionParameter GetSsc4SourceSelectionParameter();
    IReflectorPositionParameter GetReflectorPositionParameter();
    IReflectorToleranceParameter GetReflectorToleranceParameter();
    IReflectorSensitivityParameter GetReflectorSensitivityParameter();
    IReflectorSensitivityHysteresisParameter GetReflectorSensitivityHysteresisParameter();
    Unit GetUnitFromProcessValueUnitParameter();
}
