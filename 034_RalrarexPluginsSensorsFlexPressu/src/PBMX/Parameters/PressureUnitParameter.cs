/*
 * Holds the pressure unit as a long device value. It maps each of the six coded states to a Unit
 * whenever the value changes. The handler is subscribed in the constructor and removed in Dispose.
 * The same object serves as the unit source for the scaling-factor calculation.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    public class PressureUnitParameter : LongParameterDecoratorBase, IUnitProvidingParameter
    {
        public PressureUnitParameter(LongParameter parameter) : base(parameter)
        {
            // Unit only changes through this handler, so it reflects the last value change and not
            // the state the object was built with.
            ValueChanged += PressureUnitParameter_ValueChanged;
        }

        private void PressureUnitParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
        {
            // Runs only when ActualStateFlag is a States member; any other code leaves Unit
            // unchanged.
            if (ActualStateFlag is States state)
            {
                // For example, a raw value of 78 resolves to States.Mbar and sets Unit to
                // Millibar.
                switch (state)
                {
                    case States.Bar:
                        Unit = Unit.Bar;
                        break;
                    case States.Mbar:
                        Unit = Unit.Millibar;
                        break;
                    case States.Psi:
                        Unit = Unit.Psi;
                        break;
                    case States.KPa:
                        Unit = Unit.Kilopascal;
                        break;
                    case States.KgPerCm2:
                        Unit = Unit.DensityKgInCm2;
                        break;
                    case States.MH2O:
                        Unit = Unit.MeterOfWater;
                        break;
                }
            }
        }

        public override void Dispose()
        {
            // Detaches the handler before the base is disposed, so a late value change does not
            // update Unit on a disposed object.
            ValueChanged -= PressureUnitParameter_ValueChanged;
            base.Dispose();
        }

        /// <summary>
        /// The numbers are the raw codes the long parameter holds, and the Description texts label
        /// each state through WithStates.
        /// </summary>
        public enum States
        {
            [Description("bar")] Bar = 66,
            [Description("kPa")] KPa = 68,
            [Description("kg/cm2")] KgPerCm2 = 70,
            [Description("psi")] Psi = 72,
            [Description("mH2O")] MH2O = 74,
            [Description("mbar")] Mbar = 78,
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<PressureUnitParameter>()
                .WithVariableId("Pressure unit")
                .WithTitle("Pressure unit")
                .WithStates<States>();
        }
    }
}
