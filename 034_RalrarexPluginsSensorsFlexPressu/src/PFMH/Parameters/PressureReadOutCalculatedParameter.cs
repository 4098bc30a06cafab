/*
 * Exposes the measured pressure as a calculated float whose value and unit come from two other
 * parameters. The constructor installs two callbacks on the wrapped CalculatedFloatParameter. The
 * value is read from PressureReadOutParameter's ScaledValue and the unit from
 * PressureUnitParameter's Unit. Each is looked up through GetSourceParameter at the moment its
 * callback runs.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class PressureReadOutCalculatedParameter : CalculatedFloatParameterDecoratorBase
{
    public PressureReadOutCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        // The delegates are stored on the wrapped parameter, so its calculation calls back into
        // this decorator. Both callbacks ignore the collection argument they receive.
        parameter.CalcScaledValueFunc =
                new Func<System.Collections.Generic.ICollection<IDeviceParameter>, double>(this.CalcScaledValueFunc)
            ;
        parameter.CalcUnitFunc =
                new Func<System.Collections.Generic.ICollection<IDeviceParameter>, Unit>(this.CalcUnitFunc)
            ;
    }

    private Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
    {
        return this.GetSourceParameter<PressureUnitParameter>().Unit;
    }

    private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
    {
        return this.GetSourceParameter<PressureReadOutParameter>().ScaledValue;
    }

    public static IDeviceParameterBuilder GetBuilder() => new CalculatedFloatParameterBuilder<PressureReadOutCalculatedParameter>()
        .WithTitle("Measured pressure")
        .WithNumberFormat(NumberFormat.DynamicDecimalWithSiPrefixes)
        .WithMaxLimit(3.4028234663852886E+38d)
        .WithMinLimit(-3.4028234663852886E+38d);

}
