/*
 * Shared base for the LRV and URV temperature parameters, holding a UI limiter (4 to 20 by
 * default) and an invert flag. It converts between the stored long Value and the displayed number
 * through FlexTop2212RdtTemperatureInterpreterFunctions: stored to display, or parsed text back to
 * a value. Both directions read UiLimiter and InvertLimiter at call time, so a change to either
 * applies from the next mapping on.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils;
using System;
using System.Globalization;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class RdtTemperatureParameterBase : LongParameterDecoratorBase, IHaveDisplayMappingFunction, IHaveSensorLimitsThatDifferFromUi
{
    private INumericLimiter _uiLimiter;

    public RdtTemperatureParameterBase(LongParameter parameter) : base(parameter)
    {
        UiLimiter = new NumericLimiter(4.0, 20.0);
        InvertLimiter = false;
    }

    public event EventHandler UiLimiterChanged;
    public INumericLimiter UiLimiter
    {
        get => _uiLimiter;
        set
        {
            // The values are compared with ==, so assigning the same instance again raises no
            // UiLimiterChanged.
            if (_uiLimiter == value)
            {
                return;
            }

            _uiLimiter = value;
            UiLimiterChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool InvertLimiter { get; set; }

    public double MapInternalValueToDisplay()
    {
        // UiLimiter is cast to NumericLimiter, so it must hold that concrete type; any other
        // INumericLimiter implementation makes this throw InvalidCastException.
        var mapped = FlexTop2212RdtTemperatureInterpreterFunctions.MapValueToUiLimiterRange((NumericLimiter)UiLimiter, Value, InvertLimiter);
        return mapped;
    }

    public double MapFromDisplay(string input)
    {
        // The input box hands the entry over in the invariant culture, so it is parsed in that
        // culture. Input that cannot be parsed maps to 0 rather than throwing.
        if (double.TryParse(input, NumberStyles.Float, CultureInfo.InvariantCulture, out var output))
        {
            // This passes the same limiter and InvertLimiter as the display direction, so both
            // conversions work on one range and orientation.
            var mapped = FlexTop2212RdtTemperatureInterpreterFunctions.MapValueFromUiLimiterRange((NumericLimiter)UiLimiter, output, InvertLimiter);
            return mapped;
        }

        return 0;
    }
}
