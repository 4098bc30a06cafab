/*
 * Defines four calculated float parameters, one for each of the channels X0 to X3. Each derives
 * its value from two inputs: that channel's analog mode parameter and the temperature format
 * parameter that all four share. The constructors only pass the wrapped CalculatedFloatParameter
 * on to CalculatedTemperatureParameterBase, which the classes inherit their behaviour from. Each
 * class is built through its static GetBuilder, which is generic over the concrete class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.AxMvp.Parameters;

public class CalculatedTemperatureX0Parameter : CalculatedTemperatureParameterBase
{
    public CalculatedTemperatureX0Parameter(CalculatedFloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Declares the source parameters by interface type: first the analog mode for X0, then the
    /// shared temperature format. Changing either interface changes which inputs the X0 value
    /// depends on.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<CalculatedTemperatureX0Parameter>()
            .WithSourceParameter<IAnalogModeX0Parameter>()
            .WithSourceParameter<ITemperatureFormatParameter>();
    }
}

public class CalculatedTemperatureX1Parameter : CalculatedTemperatureParameterBase
{
    public CalculatedTemperatureX1Parameter(CalculatedFloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Identical to the X0 builder except that the analog mode source is the X1 interface.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<CalculatedTemperatureX1Parameter>()
            .WithSourceParameter<IAnalogModeX1Parameter>()
            .WithSourceParameter<ITemperatureFormatParameter>();
    }
}

public class CalculatedTemperatureX2Parameter : CalculatedTemperatureParameterBase
{
    public CalculatedTemperatureX2Parameter(CalculatedFloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Identical to the X0 builder except that the analog mode source is the X2 interface.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<CalculatedTemperatureX2Parameter>()
            .WithSourceParameter<IAnalogModeX2Parameter>()
            .WithSourceParameter<ITemperatureFormatParameter>();
    }
}

public class CalculatedTemperatureX3Parameter : CalculatedTemperatureParameterBase
{
    public CalculatedTemperatureX3Parameter(CalculatedFloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Identical to the X0 builder except that the analog mode source is the X3 interface.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<CalculatedTemperatureX3Parameter>()
            .WithSourceParameter<IAnalogModeX3Parameter>()
            .WithSourceParameter<ITemperatureFormatParameter>();
    }
}
