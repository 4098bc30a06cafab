using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// The information direction of SRDO 3 (CiA 304): 1 while the SRDO is sent, 0 while it is not.
/// No model in the tree attaches it (the safety device model additions that would name its
/// variable stand nowhere), so it has no builder.
/// </summary>
public class Srdo3InformationDirectionParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISrdo3InformationDirectionParameter;
