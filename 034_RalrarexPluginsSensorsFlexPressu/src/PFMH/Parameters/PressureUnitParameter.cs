/*
 * Maps the device's pressure-unit setting, a long with named states, to a Unit value that other
 * parameters read through the Unit property of IUnitProvidingParameter. The mapping runs in a
 * ValueChanged handler that is hooked in the constructor and unhooked in Dispose, so Unit follows
 * each change of the stored state.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class PressureUnitParameter : LongParameterDecoratorBase, IUnitProvidingParameter

{
    public PressureUnitParameter(LongParameter parameter) : base(parameter)
    {
        // Unit is refreshed only when this event fires. Nothing in this class sets it at
        // construction.
        this.ValueChanged += this.PressureUnitParameter_ValueChanged;
    }

    public override void Dispose()
    {
        // The handler is removed before the base disposes, which pairs with the subscription made
        // in the constructor.
        this.ValueChanged -= this.PressureUnitParameter_ValueChanged;
        base.Dispose();
    }

    private void PressureUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // Every member of States has its own case. For example, a state of States.Kpa (4) sets
        // Unit.Kilopascal.
        switch (this.ActualStateFlag)
        {
            case States.Bar:
                this.Unit = Unit.Bar;
                break;

            case States.Psi:
                this.Unit = Unit.Psi;
                break;

            case States.Kpa:
                this.Unit = Unit.Kilopascal;
                break;

            case States.Mpa:
                this.Unit = Unit.Megapascal;
                break;

            case States.KgCm2:
                this.Unit = Unit.DensityKgInCm2;
                break;

            case States.Mh2o:
                this.Unit = Unit.MeterOfWater;
                break;

            case States.Atm:
                this.Unit = Unit.Atmosphere;
                break;

            case States.MBar:
                this.Unit = Unit.Millibar;
                break;

            case States.MmHg:
                this.Unit = Unit.MercuryInMmHg;
                break;

            case States.InHg:
                this.Unit = Unit.InchOfMercury;
                break;

            case States.InH2O:
                this.Unit = Unit.InchOfWater;
                break;

            case States.MmH2O:
                this.Unit = Unit.MillimetersOfWaterColumn;
                break;

            case States.FtH20:
                this.Unit = Unit.FeetOfWater;
                break;
            // This branch is reached only for a value outside the enum, and Unit then keeps its
            // previous value.
            default:
                break;
        }
    }

    /// <summary>
    /// The States enum declared below supplies the named states for this parameter.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<PressureUnitParameter>()
        .WithVariableId("Unit_Pressure")
        .WithTitle("Pressure unit")
        .WithStates<States>();

    /// <summary>
    /// The numbers are set explicitly and skip values: 9, 11 to 21 and 24 to 43 are absent.
    /// Renumbering or reordering members would therefore change which stored number selects which
    /// unit.
    /// </summary>
    public enum States
    {
        [Description("bar")]
        Bar = 1,

        [Description("mbar")]
        MBar = 2,

        [Description("psi")]
        Psi = 3,

        [Description("kPa")]
        Kpa = 4,

        [Description("Mpa")]
        Mpa = 5,

        [Description("kg/cm²")]
        KgCm2 = 6,

        [Description("mH2O")]
        Mh2o = 7,

        [Description("atm")]
        Atm = 8,

        [Description("mmHg")]
        MmHg = 10,

        [Description("″Hg")]
        InHg = 22,

        [Description("″H2O")]
        InH2O = 23,

        [Description("mmH2O")]
        MmH2O = 44,

        [Description("′H2O")]
        FtH20 = 45
    }
}
