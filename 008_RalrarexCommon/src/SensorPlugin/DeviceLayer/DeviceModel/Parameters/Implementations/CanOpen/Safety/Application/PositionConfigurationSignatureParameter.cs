using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Application;

/// <summary>
/// The signature (CRC) of the position application parameters, as the safety CRC tool gives it; 0
/// while none is entered.
/// No model in the tree attaches it (the safety device model additions that would name its
/// variable stand nowhere), so it has no builder.
/// </summary>
public class PositionConfigurationSignatureParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IPositionConfigurationSignatureParameter;
