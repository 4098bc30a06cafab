using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="PressureUnitParameter"/>.
    /// </summary>
    public interface IPressureUnitParameter : ILongParameter, IUnitProvidingParameter
    {
        new event EventHandler<UnitChangedEventArgs> UnitChanged;
        new Unit Unit { get; }
    }

    /// <summary>
    /// Pressure unit choice (bar or psi, by their IO-Link unit codes) that republishes each new
    /// state as its Unit (the base's, which raises UnitChanged), for the readings and limits that take their unit from
    /// it and the signal descriptions chosen by it.
    /// </summary>
    public class PressureUnitParameter : LongParameterDecoratorBase, IPressureUnitParameter
    {
        public PressureUnitParameter(LongParameter parameter) : base(parameter)
        {
            ValueChanged += (sender, e) => Unit = ActualStateFlag?.ToUnit() ?? Unit.None;
        }

        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<PressureUnitParameter>()
            .WithVariableId("V_Pressure_Unit")
            .WithTitle("Pressure unit")
            .WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(1137L, Unit.Bar, "bar"),
                new DeviceState(1141L, Unit.Psi, "psi")
            });
    }
}
