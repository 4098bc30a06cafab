using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// Whether the device holds its safety configuration as valid (0xA5 when it is, object 13FEh of
/// CiA 304); the safety setup writes 0xA5 to validate it.
/// No model in the tree attaches it (the safety device model additions that would name its
/// variable stand nowhere), so it has no builder.
/// </summary>
public class SafetyConfigurationValidParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISafetyConfigurationValidParameter;
