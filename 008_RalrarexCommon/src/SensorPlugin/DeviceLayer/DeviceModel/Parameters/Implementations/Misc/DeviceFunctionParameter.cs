using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

/// <summary>
/// The function (measuring range or sensor type) of an analog module's channel. Its states are
/// given by the device model, which maps its raw values to <see cref="UiStates"/> (analog input and
/// output) or <see cref="RtdStates"/> (resistance thermometers); the signals pick their source and
/// scaling by the selected state.
/// </summary>
public class DeviceFunctionParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IDeviceFunctionParameter
{
    /// <summary>
    /// Voltage and current ranges.
    /// </summary>
    public enum UiStates
    {
        Inactive,
        Uu_0To10v,
        Ub_MinPlus10v,
        Iu_0to20ma,
        Iu_4to20ma,
        Range10,
        Range11_BIPOLAR,
        Range5,
        Range6_BIPOLAR,
        Range7_20MA,
        Range8_4_20MA
    }

    /// <summary>
    /// Resistance thermometer types and connections.
    /// </summary>
    public enum RtdStates
    {
        Inactive,
        Pt100_4wire,
        Pt100_3wire,
        Pt1000_4wire,
        Pt1000_3wire,
        Pt1000_4wire_100ms,
        Res_3wire_100ohm,
        PT10,
        PT50,
        PT100,
        PT200,
        PT500,
        PT1000,
        NI100,
        NI120,
        NI200,
        NI500,
        NI1000
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<DeviceFunctionParameter>
        {
            Id = "V_ParamFunction", Title = "Device function"
        };
    }
}
