/*
 * Wraps long-valued device parameters for pressure limits so their raw value can be shown and
 * entered on a UI scale set by a replaceable limiter. The base class holds that limiter and raises
 * UiLimiterChanged when a different instance is assigned. It routes both display directions
 * through Pp20InterpreterFunctions with the current limiter and the InvertLimiter flag. The lower
 * and upper limit subclasses only add builders that bind them to their device variables and
 * titles.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;
using Ralrarex.Plugins.Sensors.PP20x.Utils;
using System;
using System.Globalization;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters
{
    public class PressureLimitParameterBase : LongParameterDecoratorBase,
        IPressureLimitParameter,
        IHaveDisplayMappingFunction,
        IHaveSensorLimitsThatDifferFromUi
    {
        private INumericLimiter _uiLimiter;

        public PressureLimitParameterBase(LongParameter parameter) : base(parameter)
        {
            // The default limiter spans 0 to 0.25, the same span PressureRangeParameter gives its
            // first range state; nothing can have subscribed yet, so no change event fires here.
            UiLimiter = new NumericLimiter(0, 0.25);
            InvertLimiter = false;
        }

        public event EventHandler UiLimiterChanged;

        public INumericLimiter UiLimiter
        {
            get { return _uiLimiter; }
            set
            {
                // Only a different instance counts as a change, so assigning a new limiter with
                // equal bounds still raises UiLimiterChanged.
                if (ReferenceEquals(_uiLimiter, value)) return;
                _uiLimiter = value;
                UiLimiterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool InvertLimiter { get; set; }

        public double MapInternalValueToDisplay()
        {
            // UiLimiter must hold a NumericLimiter, otherwise this cast throws
            // InvalidCastException; InvertLimiter is passed on unchanged.
            return Pp20InterpreterFunctions.MapValueToUiLimiterRange((NumericLimiter)UiLimiter, Value, InvertLimiter);
        }

        public double MapFromDisplay(string input)
        {
            // The input box hands the entry over in the invariant culture, so it is parsed in that
            // culture, whatever the decimal separator of the current one.
            if (double.TryParse(input, NumberStyles.Float, CultureInfo.InvariantCulture, out var uiValue))
            {
                // The same NumericLimiter cast as in MapInternalValueToDisplay applies, so a
                // parsed entry with a limiter of another type also throws.
                return Pp20InterpreterFunctions.MapValueFromUiLimiterRange((NumericLimiter)UiLimiter, uiValue, InvertLimiter);
            }
            // Text that does not parse maps to 0 rather than throwing.
            return 0;
        }
    }

    public class PressureLowerLimitParameter : PressureLimitParameterBase
    {
        public PressureLowerLimitParameter(LongParameter parameter) : base(parameter)
        {

        }

        /// <summary>
        /// The lower and upper limit classes differ only in the variable id and title their
        /// builders set.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<PressureLowerLimitParameter>()
                .WithVariableId("Input_LRV")
                .WithTitle("Pressure @ 0%");
        }


    }

    public class PressureUpperLimitParameter : PressureLimitParameterBase
    {
        public PressureUpperLimitParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<PressureUpperLimitParameter>()
                .WithVariableId("Input_URV")
                .WithTitle("Pressure @ 100%");
        }
    }
}
