/*
 * Resolves the parameters of one switching signal channel, Ssc1 to Ssc4, which is fixed at
 * construction. Callers get them from a device model as shared interfaces such as
 * ISscSetPointParameter, whichever channel is chosen. The IsAssigned members ask the model through
 * HasParameter whether that channel's parameter exists, and answer false for channel kinds that
 * have no such parameter. The aggregate properties combine several checks so a caller can judge a
 * whole group of settings at once. Callers should ask the matching check before a Get member,
 * since several getters throw for channels the check rejects. If the device has a process-value
 * unit parameter, its changes are re-raised as ProcessValueUnitChanged from construction until
 * Dispose.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector.Ssc1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector.Ssc2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels
{
    /// <summary>
    /// Holds no parameter objects except the unit parameter; every check and getter queries the
    /// device model again on each call, so results follow whatever the model reports at that
    /// moment.
    /// </summary>
    public class SscParameterProvider : ISscParameterProvider, IDisposable
    {
        /// <summary>
        /// Set only when the device model has the unit parameter at construction; otherwise it
        /// stays null, and the unit getter and Dispose guard against that case.
        /// </summary>
        private readonly ICsProcessValueUnitParameter _csProcessValueUnitParameter;
        /// <summary>
        /// The model asked by every HasParameter, HasCommand and GetParameter call in this class.
        /// </summary>
        private readonly IDeviceModel _deviceModel;
        /// <summary>
        /// Selects which per-channel interface each switch below queries; nothing shown changes it
        /// after construction.
        /// </summary>
        private SscType _sscType;

        /// <summary>
        /// The subscription is made here, so a provider built for a device with a unit parameter
        /// must be disposed to detach its handler from that parameter.
        /// </summary>
        public SscParameterProvider(IDeviceModel deviceModel, SscType sscType)
        {
            _deviceModel = deviceModel;
            _sscType = sscType;

            // Without this check, a device lacking the unit parameter would still have
            // GetParameter called for it; with it, such a device simply never raises
            // ProcessValueUnitChanged.
            if (ProcessValueUnitParameterIsAssigned)
            {
                _csProcessValueUnitParameter = _deviceModel.GetParameter<ICsProcessValueUnitParameter>();
                // The handler forwards the change with the parameter's current unit; see
                // CsProcessValueUnitParameter_ValueChanged.
                _csProcessValueUnitParameter.ValueChanged += CsProcessValueUnitParameter_ValueChanged;
            }
        }
        /// <summary>
        /// Both underlying checks answer false for Ssc3 and Ssc4, so this is false for those
        /// channels whatever the device holds; for Ssc1 it is true if either the position or the
        /// tolerance parameter exists.
        /// </summary>
        public bool MinOneReflectorParameterIsAssigned => ReflectorPositionParameterIsAssigned() || ReflectorToleranceParameterIsAssigned();

        /// <summary>
        /// This chooses by channel type, like GetReflectorSensitivityParameter, and answers false
        /// for Ssc3 and Ssc4.
        /// </summary>
        public bool ReflectorSensitivityParameterIsAssigned =>
            _sscType == SscType.Ssc1 ? _deviceModel.HasParameter<ISsc1ReflectorSensitivityParameter>() :
            _sscType == SscType.Ssc2 && _deviceModel.HasParameter<ISsc2ReflectorSensitivityParameter>();

        /// <summary>
        /// Like the sensitivity check, this chooses by channel type.
        /// </summary>
        public bool ReflectorSensitivityHysteresisParameterIsAssigned =>
            _sscType == SscType.Ssc1 ? _deviceModel.HasParameter<ISsc1ReflectorSensitivityHysteresisParameter>() :
            _sscType == SscType.Ssc2 && _deviceModel.HasParameter<ISsc2ReflectorSensitivityHysteresisParameter>();

        /// <summary>
        /// Unlike GetSsc4AutoResetModeParameter, which ignores the channel, this answers true only
        /// when the provider was built for Ssc4; for Ssc1 on a device that has the Ssc4 parameter
        /// it is false.
        /// </summary>
        public bool Ssc4AutoResetModeParameterIsAssigned =>
            _sscType == SscType.Ssc4 && _deviceModel.HasParameter<ISsc4AutoResetModeParameter>();

        /// <summary>
        /// Same rule as the auto-reset check: the device must hold the Ssc4 source selection
        /// parameter and the provider must be for Ssc4, so other channels never show it.
        /// </summary>
        public bool Ssc4SourceSelectionParameterIsAssignedAndSscTypeIsSsc4 =>
            _sscType == SscType.Ssc4 && _deviceModel.HasParameter<ISsc4SourceSelectionParameter>();

        /// <summary>
        /// For Ssc4 all three underlying checks return false, so this is always false there; for
        /// Ssc3 only the width and alignment checks can contribute, since the width-mode check is
        /// false for Ssc3.
        /// </summary>
        public bool MinOneHysteresisParameterIsAssigned =>
            SscHysteresisWidthParameterIsAssigned() || SscHysteresisWidthModeParameterIsAssigned() ||
            SscHysteresisAlignmentModeParameterIsAssigned();

        /// <summary>
        /// For Ssc3 and Ssc4 the enable check is fixed at false, so only the pulse-duration mode
        /// parameter decides; for Ssc1 and Ssc2 either parameter makes this true.
        /// </summary>
        public bool PulseDurationEnableOrModeParameterIsAssigned => SscMinPulseDurationEnableParameterIsAssigned() ||
                                                                    SscMinPulseDurationModeParameterIsAssigned();

        /// <summary>
        /// The response and release enable checks both return false for Ssc3 and Ssc4, so this is
        /// true only on Ssc1 or Ssc2 devices with at least one enable parameter.
        /// </summary>
        public bool ResponseOrReleaseDelayEnableParameterIsAssigned =>
            SscResponseDelayEnableParameterIsAssigned() || SscReleaseDelayEnableParameterIsAssigned();

        /// <summary>
        /// Unlike the enable variant, both delay value checks cover all four channels, so this can
        /// be true for Ssc3 and Ssc4 as well.
        /// </summary>
        public bool ResponseOrReleaseDelayParameterIsAssigned => SscResponseDelayParameterIsAssigned() || SscReleaseDelayParameterIsAssigned();

        /// <summary>
        /// Evaluated afresh each time; the constructor, Dispose and the unit getter all rely on it
        /// rather than on whether the cached field is set.
        /// </summary>
        public bool ProcessValueUnitParameterIsAssigned => _deviceModel.HasParameter<ICsProcessValueUnitParameter>();
        /// <summary>
        /// Raised with this provider as sender, not with the parameter, and only while the
        /// constructor's subscription is in place.
        /// </summary>
        public event EventHandler<ProcessValueUnitChangedEventArgs> ProcessValueUnitChanged;

        /// <summary>
        /// Removes the handler added in the constructor so the unit parameter no longer holds a
        /// reference to this provider.
        /// </summary>
        public void Dispose()
        {
            // Uses the same HasParameter test as the constructor to decide whether there is a
            // subscription to remove.
            if (ProcessValueUnitParameterIsAssigned)
            {
                _csProcessValueUnitParameter.ValueChanged -= CsProcessValueUnitParameter_ValueChanged;
            }
        }

        /// <summary>
        /// The value parameter check covers every channel, unlike the enable check below which is
        /// false for Ssc3 and Ssc4.
        /// </summary>
        public bool SscMinPulseDurationParameterIsAssigned()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.HasParameter<ISsc1PulseDurationParameter>();
                case SscType.Ssc2:
                    return _deviceModel.HasParameter<ISsc2PulseDurationParameter>();
                case SscType.Ssc3:
                    return _deviceModel.HasParameter<ISsc3PulseDurationParameter>();
                case SscType.Ssc4:
                    return _deviceModel.HasParameter<ISsc4PulseDurationParameter>();
                default:
                    // Reached only for an SscType value outside the four listed, such as an
                    // integer cast to the enum; every switch in this class ends the same way.
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Ssc1 and Ssc2 count as having a width when either the integer or the float variant
        /// exists; Ssc3 has only one variant and Ssc4 none.
        /// </summary>
        public bool SscHysteresisWidthParameterIsAssigned()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    // Either variant is enough here; which one is handed out when both exist is
                    // decided in GetSscHysteresisWidthParameter, where the float variant wins.
                    return _deviceModel.HasParameter<ISsc1HysteresisWidthParameter>() || 
                           _deviceModel.HasParameter<ISsc1HysteresisWidthFloatParameter>();
                case SscType.Ssc2:
                    return _deviceModel.HasParameter<ISsc2HysteresisWidthParameter>() || 
                           _deviceModel.HasParameter<ISsc2HysteresisWidthFloatParameter>();
                case SscType.Ssc3:
                    return _deviceModel.HasParameter<ISsc3HysteresisWidthParameter>();
                case SscType.Ssc4:
                    // Returns false without asking the model, matching
                    // GetSscHysteresisWidthParameter, whose default branch throws for Ssc4.
                    return false;
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Only Ssc1 and Ssc2 can report a width mode, matching GetSscHysteresisWidthModeParameter,
        /// which throws for Ssc3 and Ssc4.
        /// </summary>
        public bool SscHysteresisWidthModeParameterIsAssigned()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.HasParameter<ISsc1HysteresisWidthModeParameter>();
                case SscType.Ssc2:
                    return _deviceModel.HasParameter<ISsc2HysteresisWidthModeParameter>();
                case SscType.Ssc3:
                    return false;
                case SscType.Ssc4:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Ssc4 is fixed at false, which matches GetSscHysteresisAlignmentModeParameter throwing
        /// for Ssc4.
        /// </summary>
        public bool SscHysteresisAlignmentModeParameterIsAssigned()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.HasParameter<ISsc1HysteresisAlignmentModeParameter>();
                case SscType.Ssc2:
                    return _deviceModel.HasParameter<ISsc2HysteresisAlignmentModeParameter>();
                case SscType.Ssc3:
                    return _deviceModel.HasParameter<ISsc3HysteresisAlignmentModeParameter>();
                case SscType.Ssc4:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Covers all four channels, and for Ssc3 and Ssc4 it is the only input to
        /// PulseDurationEnableOrModeParameterIsAssigned that can be true.
        /// </summary>
        public bool SscMinPulseDurationModeParameterIsAssigned()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.HasParameter<ISsc1PulseDurationModeParameter>();
                case SscType.Ssc2:
                    return _deviceModel.HasParameter<ISsc2PulseDurationModeParameter>();
                case SscType.Ssc3:
                    return _deviceModel.HasParameter<ISsc3PulseDurationModeParameter>();
                case SscType.Ssc4:
                    return _deviceModel.HasParameter<ISsc4PulseDurationModeParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Ssc3 and Ssc4 return false without a lookup; GetSscMinPulseDurationEnableParameter
        /// likewise throws for them.
        /// </summary>
        public bool SscMinPulseDurationEnableParameterIsAssigned()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.HasParameter<ISsc1MinPulseDurationEnabledParameter>();
                case SscType.Ssc2:
                    return _deviceModel.HasParameter<ISsc2MinPulseDurationEnabledParameter>();
                case SscType.Ssc3:
                    return false;
                case SscType.Ssc4:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// All four channels have their own response delay interface, and
        /// GetSscResponseDelayParameter handles all four too.
        /// </summary>
        public bool SscResponseDelayParameterIsAssigned()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.HasParameter<ISsc1ResponseDelayParameter>();
                case SscType.Ssc2:
                    return _deviceModel.HasParameter<ISsc2ResponseDelayParameter>();
                case SscType.Ssc3:
                    return _deviceModel.HasParameter<ISsc3ResponseDelayParameter>();
                case SscType.Ssc4:
                    return _deviceModel.HasParameter<ISsc4ResponseDelayParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Only Ssc1 and Ssc2 can have an enable switch for the response delay; the getter throws
        /// for the others.
        /// </summary>
        public bool SscResponseDelayEnableParameterIsAssigned()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.HasParameter<ISsc1ResponseDelayEnabledParameter>();
                case SscType.Ssc2:
                    return _deviceModel.HasParameter<ISsc2ResponseDelayEnabledParameter>();
                case SscType.Ssc3:
                    return false;
                case SscType.Ssc4:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Mirrors the response delay check: all four channels are looked up by their own
        /// interface.
        /// </summary>
        public bool SscReleaseDelayParameterIsAssigned()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.HasParameter<ISsc1ReleaseDelayParameter>();
                case SscType.Ssc2:
                    return _deviceModel.HasParameter<ISsc2ReleaseDelayParameter>();
                case SscType.Ssc3:
                    return _deviceModel.HasParameter<ISsc3ReleaseDelayParameter>();
                case SscType.Ssc4:
                    return _deviceModel.HasParameter<ISsc4ReleaseDelayParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// False for Ssc3 and Ssc4, in step with GetSscReleaseDelayEnableParameter, which supports
        /// only Ssc1 and Ssc2.
        /// </summary>
        public bool SscReleaseDelayEnableParameterIsAssigned()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.HasParameter<ISsc1ReleaseDelayEnabledParameter>();
                case SscType.Ssc2:
                    return _deviceModel.HasParameter<ISsc2ReleaseDelayEnabledParameter>();
                case SscType.Ssc3:
                    return false;
                case SscType.Ssc4:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Ssc1 and Ssc2 accept the integer or the float set point; a true result here guarantees
        /// GetSetPoint2Parameter will not reach its InvalidOperationException for those channels.
        /// </summary>
        public bool SscSetPoint2ParameterIsAssigned()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.HasParameter<ISsc1SetPoint2Parameter>() || 
                           _deviceModel.HasParameter<ISsc1SetPoint2FloatParameter>();
                case SscType.Ssc2:
                    return _deviceModel.HasParameter<ISsc2SetPoint2Parameter>() || 
                        _deviceModel.HasParameter<ISsc2SetPoint2FloatParameter>();
                case SscType.Ssc3:
                    return _deviceModel.HasParameter<ISsc3SetPoint2Parameter>();
                case SscType.Ssc4:
                    return _deviceModel.HasParameter<ISsc4SetPoint2Parameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Checks every channel; the same four interfaces are fetched by GetSwitchModeParameter.
        /// </summary>
        public bool SwitchModeParameterIsAssigned()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.HasParameter<ISsc1SwitchModeParameter>();
                case SscType.Ssc2:
                    return _deviceModel.HasParameter<ISsc2SwitchModeParameter>();
                case SscType.Ssc3:
                    return _deviceModel.HasParameter<ISsc3SwitchModeParameter>();
                case SscType.Ssc4:
                    return _deviceModel.HasParameter<ISsc4SwitchModeParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Reflector position exists only for Ssc1 and Ssc2 here; the other two return false
        /// without asking the model.
        /// </summary>
        public bool ReflectorPositionParameterIsAssigned()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.HasParameter<ISsc1ReflectorPositionParameter>();
                case SscType.Ssc2:
                    return _deviceModel.HasParameter<ISsc2ReflectorPositionParameter>();
                case SscType.Ssc3:
                    return false;
                case SscType.Ssc4:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Same channel rule as the position check, and both feed
        /// MinOneReflectorParameterIsAssigned.
        /// </summary>
        public bool ReflectorToleranceParameterIsAssigned()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.HasParameter<ISsc1ReflectorToleranceParameter>();
                case SscType.Ssc2:
                    return _deviceModel.HasParameter<ISsc2ReflectorToleranceParameter>();
                case SscType.Ssc3:
                    return false;
                case SscType.Ssc4:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Maps the channel to the teach selection state of the same name; no Ssc4 state is chosen,
        /// so an Ssc4 provider falls to the default branch and throws.
        /// </summary>
        public TeachChannelSelectionParameter.States GetTeachChannelSelectionState()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return TeachChannelSelectionParameter.States.Ssc1;
                case SscType.Ssc2:
                    return TeachChannelSelectionParameter.States.Ssc2;
                case SscType.Ssc3:
                    return TeachChannelSelectionParameter.States.Ssc3;
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Picks the per-channel switch mode parameter and returns it through the shared interface;
        /// pair it with SwitchModeParameterIsAssigned.
        /// </summary>
        public ISscSwitchModeParameter GetSwitchModeParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1SwitchModeParameter>();
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2SwitchModeParameter>();
                case SscType.Ssc3:
                    return _deviceModel.GetParameter<ISsc3SwitchModeParameter>();
                case SscType.Ssc4:
                    return _deviceModel.GetParameter<ISsc4SwitchModeParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }


        /// <summary>
        /// No IsAssigned check exists for set point 1; for Ssc1 and Ssc2 this method does its own
        /// lookup and throws InvalidOperationException when neither variant exists.
        /// </summary>
        public ISscSetPointParameter GetSetPoint1Parameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    // The integer variant is tried first, so a device exposing both variants gets
                    // the integer one; for example Ssc1 with both yields ISsc1SetPoint1Parameter.
                    if (_deviceModel.HasParameter<ISsc1SetPoint1Parameter>())
                    {
                        return _deviceModel.GetParameter<ISsc1SetPoint1Parameter>();    
                    }

                    // The float variant is used only when the integer one is absent.
                    if (_deviceModel.HasParameter<ISsc1SetPoint1FloatParameter>())
                    {
                        return _deviceModel.GetParameter<ISsc1SetPoint1FloatParameter>();    
                    }
                    // Reached only when neither set point 1 variant exists for Ssc1; Ssc2 below
                    // follows the same order and failure.
                    throw new InvalidOperationException();
                case SscType.Ssc2:
                    if (_deviceModel.HasParameter<ISsc2SetPoint1Parameter>())
                    {
                        return _deviceModel.GetParameter<ISsc2SetPoint1Parameter>();    
                    }

                    if (_deviceModel.HasParameter<ISsc2SetPoint1FloatParameter>())
                    {
                        return _deviceModel.GetParameter<ISsc2SetPoint1FloatParameter>();    
                    }
                    throw new InvalidOperationException();
                // Ssc3 and Ssc4 have a single set point interface each, fetched without a
                // HasParameter test.
                case SscType.Ssc3:
                    return _deviceModel.GetParameter<ISsc3SetPoint1Parameter>();
                case SscType.Ssc4:
                    return _deviceModel.GetParameter<ISsc4SetPoint1Parameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Same integer-before-float order as set point 1; SscSetPoint2ParameterIsAssigned tells
        /// beforehand whether this can succeed.
        /// </summary>
        public ISscSetPointParameter GetSetPoint2Parameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    // With both variants present, the integer one is returned and the float one is
                    // ignored.
                    if (_deviceModel.HasParameter<ISsc1SetPoint2Parameter>())
                    {
                        return _deviceModel.GetParameter<ISsc1SetPoint2Parameter>();
                    }

                    if (_deviceModel.HasParameter<ISsc1SetPoint2FloatParameter>())
                    {
                        return _deviceModel.GetParameter<ISsc1SetPoint2FloatParameter>();
                    }

                    // Thrown when Ssc1 has neither set point 2 variant, which
                    // SscSetPoint2ParameterIsAssigned would have reported as false.
                    throw new InvalidOperationException();
                case SscType.Ssc2:
                    if (_deviceModel.HasParameter<ISsc2SetPoint2Parameter>())
                    {
                        return _deviceModel.GetParameter<ISsc2SetPoint2Parameter>();
                    }

                    if (_deviceModel.HasParameter<ISsc2SetPoint2FloatParameter>())
                    {
                        return _deviceModel.GetParameter<ISsc2SetPoint2FloatParameter>();
                    }

                    throw new InvalidOperationException();
                case SscType.Ssc3:
                    return _deviceModel.GetParameter<ISsc3SetPoint2Parameter>();
                case SscType.Ssc4:
                    return _deviceModel.GetParameter<ISsc4SetPoint2Parameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// The order here is the reverse of the set point getters: the float variant is tried
        /// first, so Ssc1 with both width variants yields ISsc1HysteresisWidthFloatParameter.
        /// </summary>
        public ISscHysteresisWidthParameter GetSscHysteresisWidthParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    if (_deviceModel.HasParameter<ISsc1HysteresisWidthFloatParameter>())
                    {
                        return _deviceModel.GetParameter<ISsc1HysteresisWidthFloatParameter>(); 
                    }
                    // The integer width is the fallback, used only when no float variant exists.
                    if (_deviceModel.HasParameter<ISsc1HysteresisWidthParameter>())
                    {
                        return _deviceModel.GetParameter<ISsc1HysteresisWidthParameter>(); 
                    }
                    // Thrown only when Ssc1 has neither width variant, the case where
                    // SscHysteresisWidthParameterIsAssigned returns false.
                    throw new InvalidOperationException();
                case SscType.Ssc2:
                    if (_deviceModel.HasParameter<ISsc2HysteresisWidthFloatParameter>())
                    {
                        return _deviceModel.GetParameter<ISsc2HysteresisWidthFloatParameter>();
                    }
                    if (_deviceModel.HasParameter<ISsc2HysteresisWidthParameter>())
                    {
                        return _deviceModel.GetParameter<ISsc2HysteresisWidthParameter>();
                    }
                    throw new InvalidOperationException();
                // Ssc3 has one width interface; Ssc4 falls to the default branch, matching the
                // width check's fixed false for Ssc4.
                case SscType.Ssc3:
                    return _deviceModel.GetParameter<ISsc3HysteresisWidthParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Serves Ssc1 to Ssc3; an Ssc4 provider throws, so check
        /// SscHysteresisAlignmentModeParameterIsAssigned first.
        /// </summary>
        public ISscHysteresisAlignmentModeParameter GetSscHysteresisAlignmentModeParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1HysteresisAlignmentModeParameter>();
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2HysteresisAlignmentModeParameter>();
                case SscType.Ssc3:
                    return _deviceModel.GetParameter<ISsc3HysteresisAlignmentModeParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Only Ssc1 and Ssc2 are handled, in line with SscHysteresisWidthModeParameterIsAssigned
        /// returning false for the others.
        /// </summary>
        public ISscHysteresisWidthModeParameter GetSscHysteresisWidthModeParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1HysteresisWidthModeParameter>();
                
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2HysteresisWidthModeParameter>();
                
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// All four channels are handled; no IsAssigned counterpart for polarity is defined here,
        /// so callers rely on the model having it.
        /// </summary>
        public IPolarityParameter GetSscPolarityParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1PolarityParameter>();
                
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2PolarityParameter>();
                
                case SscType.Ssc3:
                    return _deviceModel.GetParameter<ISsc3PolarityParameter>();
                
                case SscType.Ssc4:
                    return _deviceModel.GetParameter<ISsc4PolarityParameter>();
                
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// All four channels are handled, matching SscResponseDelayParameterIsAssigned case for
        /// case.
        /// </summary>
        public ISscResponseDelayParameter GetSscResponseDelayParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1ResponseDelayParameter>();
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2ResponseDelayParameter>();
                case SscType.Ssc3:
                    return _deviceModel.GetParameter<ISsc3ResponseDelayParameter>();
                case SscType.Ssc4:
                    return _deviceModel.GetParameter<ISsc4ResponseDelayParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// All four channels are handled, matching SscReleaseDelayParameterIsAssigned case for
        /// case.
        /// </summary>
        public ISscReleaseDelayParameter GetSscReleaseDelayParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1ReleaseDelayParameter>();
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2ReleaseDelayParameter>();
                case SscType.Ssc3:
                    return _deviceModel.GetParameter<ISsc3ReleaseDelayParameter>();
                case SscType.Ssc4:
                    return _deviceModel.GetParameter<ISsc4ReleaseDelayParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Same channel coverage as SscMinPulseDurationModeParameterIsAssigned, so a true check
        /// means this picks the interface it tested.
        /// </summary>
        public ISscPulseDurationModeParameter GetSscMinPulseDurationModeParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1PulseDurationModeParameter>();
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2PulseDurationModeParameter>();
                case SscType.Ssc3:
                    return _deviceModel.GetParameter<ISsc3PulseDurationModeParameter>();
                case SscType.Ssc4:
                    return _deviceModel.GetParameter<ISsc4PulseDurationModeParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Fetches the per-channel pulse duration value for any of the four channels.
        /// </summary>
        public ISscPulseDurationParameter GetSscMinPulseDurationParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1PulseDurationParameter>();
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2PulseDurationParameter>();
                case SscType.Ssc3:
                    return _deviceModel.GetParameter<ISsc3PulseDurationParameter>();
                case SscType.Ssc4:
                    return _deviceModel.GetParameter<ISsc4PulseDurationParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Only Ssc1 and Ssc2 have an enable switch for the minimum pulse duration; other channels
        /// throw, as the matching check answers false for them.
        /// </summary>
        public ISscMinPulseDurationEnabledParameter GetSscMinPulseDurationEnableParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1MinPulseDurationEnabledParameter>();
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2MinPulseDurationEnabledParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Supports Ssc1 and Ssc2 only, like SscReleaseDelayEnableParameterIsAssigned.
        /// </summary>
        public ISscReleaseDelayEnabledParameter GetSscReleaseDelayEnableParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1ReleaseDelayEnabledParameter>();
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2ReleaseDelayEnabledParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Supports Ssc1 and Ssc2 only, like SscResponseDelayEnableParameterIsAssigned.
        /// </summary>
        public ISscResponseDelayEnabledParameter GetSscResponseDelayEnableParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1ResponseDelayEnabledParameter>();
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2ResponseDelayEnabledParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Reflector parameters exist for Ssc1 and Ssc2 only; pair with
        /// ReflectorPositionParameterIsAssigned, which is false for Ssc3 and Ssc4.
        /// </summary>
        public IReflectorPositionParameter GetReflectorPositionParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1ReflectorPositionParameter>();
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2ReflectorPositionParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Same two channels as the position getter; pair with
        /// ReflectorToleranceParameterIsAssigned.
        /// </summary>
        public IReflectorToleranceParameter GetReflectorToleranceParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1ReflectorToleranceParameter>();
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2ReflectorToleranceParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Does not look at the channel; the Ssc4AutoResetModeParameterIsAssigned property is what
        /// restricts it to an Ssc4 provider.
        /// </summary>
        public ISsc4AutoResetModeParameter GetSsc4AutoResetModeParameter()
        {
            return _deviceModel.GetParameter<ISsc4AutoResetModeParameter>();
        }

        /// <summary>
        /// Also ignores the channel; Ssc4SourceSelectionParameterIsAssignedAndSscTypeIsSsc4 carries
        /// the Ssc4 restriction.
        /// </summary>
        public ISsc4SourceSelectionParameter GetSsc4SourceSelectionParameter()
        {
            return _deviceModel.GetParameter<ISsc4SourceSelectionParameter>();
        }

        /// <summary>
        /// Ssc1 and Ssc2 only; the ReflectorSensitivityParameterIsAssigned property answers false
        /// for the other channels.
        /// </summary>
        public IReflectorSensitivityParameter GetReflectorSensitivityParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1ReflectorSensitivityParameter>();
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2ReflectorSensitivityParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Ssc1 and Ssc2 only, matching ReflectorSensitivityHysteresisParameterIsAssigned.
        /// </summary>
        public IReflectorSensitivityHysteresisParameter GetReflectorSensitivityHysteresisParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return _deviceModel.GetParameter<ISsc1ReflectorSensitivityHysteresisParameter>();
                case SscType.Ssc2:
                    return _deviceModel.GetParameter<ISsc2ReflectorSensitivityHysteresisParameter>();
                default:
                    throw new ArgumentOutOfRangeException("_sscType");
            }
        }

        /// <summary>
        /// Returns the unit from the parameter cached at construction rather than fetching it again
        /// from the model.
        /// </summary>
        public Unit GetUnitFromProcessValueUnitParameter()
        {
            // Gives a clear failure when the device has no unit parameter, instead of
            // dereferencing the field, which stays null in that case.
            if (!ProcessValueUnitParameterIsAssigned)
            {
                throw new InvalidOperationException(" No ICsProcessValueUnitParameter is assigned.");
            }
            return _csProcessValueUnitParameter.ActualUnit;
        }

        /// <summary>
        /// True when the device offers either the reflector reset command or the teach reflector
        /// position command; it looks at commands, not parameters.
        /// </summary>
        private bool ReflectorCommandIsAssigned()
        {
            return _deviceModel.HasCommand<IReflectorResetCommand>() || _deviceModel.HasCommand<TeachReflectorPositionCommand>();
        }

        /// <summary>
        /// Receives every value change of the unit parameter and turns it into this provider's own
        /// event.
        /// </summary>
        private void CsProcessValueUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // The new value in e is not used; the unit is read from ActualUnit at the time of the
            // change. The null-conditional call means nothing happens when no one listens.
            ProcessValueUnitChanged?.Invoke(this, new ProcessValueUnitChangedEventArgs(_csProcessValueUnitParameter.ActualUnit));
        }
    }
}
