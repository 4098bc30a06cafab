/*
 * Declares the OF10 display mode parameter, a LongParameter decorator that also provides its own
 * unit, number format and factor. The constructor subscribes a handler to ValueChanged, and
 * Dispose removes it. Whenever the value changes, the handler reads the current state and switches
 * the unit, format and factor between a whole-number ppm reading and a one-decimal percentage.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;


namespace Ralrarex.Plugins.Sensors.OF10.Parameter;

/// <summary>
/// Key of the display mode parameter.
/// </summary>
public interface IDisplayModeParameter : ILongParameter
{
}

public class DisplayModeParameter : LongParameterDecoratorBase, IDisplayModeParameter, IUnitProvidingParameter, INumberFormatProvidingParameter, IFactorProvidingParameter
{
    public DisplayModeParameter(LongParameter parameter) : base(parameter)
    {
        ValueChanged += DisplayModeParameter_ValueChanged;
    }

    public override void Dispose()
    {
        // Detaches the handler added in the constructor, so a disposed decorator no longer reacts
        // to value changes.
        ValueChanged -= DisplayModeParameter_ValueChanged;
        base.Dispose();
    }
    private void DisplayModeParameter_ValueChanged(object? sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
    {
        // If the current state flag is not one of the States members, the previous unit, format
        // and factor stay in place.
        if (ActualStateFlag is not States actual) return;
        switch (actual)
        {
            case States.Standard:
            case States.Inverted:
                NumberFormat = NumberFormat.Integer;
                Unit = Unit.Ppm;
                Factor = 1.0;
                break;
            // The percent modes scale by 0.1: a raw 523 times 0.1 gives 52.3, shown with one
            // decimal as 52.3 %.
            case States.StandardPercent:
            case States.InvertedPercent:
                NumberFormat = NumberFormat.OneDecimal;
                Unit = Unit.Percentage;
                Factor = 0.1;
                break;
        }
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<DisplayModeParameter>()
             .WithVariableId("V_DisplayMode")
             .WithTitle("Display mode")
             .WithUpdateIntervalMs(1500)
             .WithState(0, States.Standard)
             .WithState(1, States.Inverted)
             .WithState(2, States.StandardPercent)
             .WithState(3, States.InvertedPercent);
    }

    public enum States
    {
        [Description("Standard")] Standard,
        [Description("Inverted")] Inverted,
        [Description("Standard %")] StandardPercent,
        [Description("Inverted %")] InvertedPercent
    }
}
