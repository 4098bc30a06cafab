using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The units per revolution an encoder counts in while scaling is off, fixed for its model (the
/// device model adds it itself).
/// </summary>
public class DefaultUnitsPerRevolutionParameter(double unitsPerRevolution)
    : ConstantNumericParameter("Default units per revolution", unitsPerRevolution);
