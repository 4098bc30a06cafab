using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// The signature (CRC) of the configuration of SRDO 2, as the safety CRC tool gives it; 0 while none
/// is entered.
/// No model in the tree attaches it (the safety device model additions that would name its
/// variable stand nowhere), so it has no builder.
/// </summary>
public class Srdo2SignatureParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISrdo2SignatureParameter;
