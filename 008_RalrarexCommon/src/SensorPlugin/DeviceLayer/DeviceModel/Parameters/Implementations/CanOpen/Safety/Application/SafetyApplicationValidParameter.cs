using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// Whether the device holds the safety application parameters as valid (0xA5 when they are); the
/// safety setup writes 0xA5 to validate them.
/// No model in the tree attaches it (the safety device model additions that would name its
/// variable stand nowhere), so it has no builder.
/// </summary>
public class SafetyApplicationValidParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISafetyApplicationValidParameter;
