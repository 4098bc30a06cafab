/*
 * Wraps the device's long Unit variable as a state parameter whose value selects a pressure unit,
 * and publishes that unit through IUnitProvidingParameter. The constructor subscribes to
 * ValueChanged, and Dispose unsubscribes before the base dispose runs. On each change, the handler
 * maps the current state flag to a Unit value. Other parameters name this class in
 * WithUnitProvidingParameter to take their unit from it.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class PressureUnitParameter : LongParameterDecoratorBase, IUnitProvidingParameter
{
    public PressureUnitParameter(LongParameter parameter) : base(parameter)
    {
        ValueChanged += PressureUnitParameter_ValueChanged;
    }

    public override void Dispose()
    {
        // Unsubscribing before base.Dispose keeps the handler from running against a disposed
        // parameter.
        ValueChanged -= PressureUnitParameter_ValueChanged;

        base.Dispose();
    }

    private void PressureUnitParameter_ValueChanged(object sender, Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
    {
        // ActualStateFlag is converted with as, so a flag that is not a boxed States value becomes
        // null. It then matches no case and leaves Unit unchanged.
        switch (ActualStateFlag as States?)
        {
            case States.Bar:
                {
                    Unit = Unit.Bar;
                    break;
                }
            case States.MBar:
                {
                    Unit = Unit.Millibar;
                    break;
                }
            case States.Psi:
                {
                    Unit = Unit.Psi;
                    break;
                }
            case States.Kpa:
                {
                    Unit = Unit.Kilopascal;
                    break;
                }
            case States.KgCm2:
                {
                    Unit = Unit.DensityKgInCm2;
                    break;
                }
        }
    }

    public enum States
    {
        /// <summary>
        /// GetBuilder passes this enumeration to WithStates, so adding a member here also needs a
        /// matching case in the handler above, or Unit will not change for it.
        /// </summary>
        [Description("Bar")] Bar = 0x42,
        [Description("kPa")] Kpa = 0x44,
        [Description("kg/cm²")] KgCm2 = 0x46,
        [Description("PSI")] Psi = 0x48,
        [Description("mbar")] MBar = 0x4e,
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<PressureUnitParameter>().WithVariableId("Unit")
            .WithTitle("Pressure unit")
            .WithStates<States>();
    }
}
