/*
 * Defines the RTD sensor type setting as a long parameter whose values are the States enum. On
 * each value change the parameter rebuilds ProvidedUiParameter, a NumericLimiter holding the lower
 * and upper bound of the selected sensor's range. The constructor subscribes the handler to
 * ValueChanged and Dispose unsubscribes it, so the limiter follows the selection for the object's
 * lifetime. The static builder registers the enum as the parameter's states.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class SensorTypeRtdParameter : LongParameterDecoratorBase, ISensorTypeRtdParameter
    {
        /// <summary>
        /// The numeric values are the stored long values, so reordering or renumbering members
        /// changes what each stored value selects; the Description range of each member matches the
        /// bounds set in the handler.
        /// </summary>
        public enum States
        {
            [Description("Pt(a=3850),-200...850 °C")]
            [Title("Pt(a=3850)")]
            A3850 = 0,
            [Description("Pt(a=3902),-150...650 °C")]
            [Title("Pt(a=3902)")]
            A3902 = 1,
            [Description("Pt(a=3916),-200...720 °C")]
            [Title("Pt(a=3916)")]
            A3916 = 2,
            [Description("NI(a=1618),-60...250 °C")]
            [Title("NI(a=1618)")]
            A1618 = 3,
            [Description("CU(a=1428),-50...200 °C")]
            [Title("CU(a=1428)")]
            A1428 = 4,
            [Description("Pt(a=3920),-200...660 °C")]
            [Title("Pt(a=3920)")]
            A3920 = 5,
            [Description("User defined")]
            UserDefined = 6,
        }

        public SensorTypeRtdParameter(LongParameter parameter) : base(parameter)
        {
            ValueChanged += SensorTypeRtdParameter_ValueChanged;
            // Until the first value change the limiter holds 4 and 20 rather than a range derived
            // from the current state.
            ProvidedUiParameter = new NumericLimiter(4, 20);
        }

        public override void Dispose()
        {
            // Detaches the handler attached in the constructor before the base disposal runs, so a
            // disposed instance no longer reacts to value changes.
            ValueChanged -= SensorTypeRtdParameter_ValueChanged;
            base.Dispose();
        }
        
        /// <summary>
        /// Maps the current state to a lower bound (offset) and an upper bound (range), e.g. A3902
        /// gives -150 and 650, matching its "-150...650 °C" description.
        /// </summary>
        private void SensorTypeRtdParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Both stay 0 if the state matches no case, which yields a limiter of 0 to 0.
            var range = 0;
            var offset = 0;
            switch (ActualStateFlag)
            {
                case States.A3850:
                    range = 850;
                    offset = -200;
                    break;
                case States.A3902:
                    range = 650;
                    offset = -150;
                    break;
                case States.A3916:
                    range = 720;
                    offset = -200;
                    break;
                case States.A1618:
                    range = 250;
                    offset = -60;
                    break;
                case States.A1428:
                    range = 200;
                    offset = -50;
                    break;
                case States.A3920:
                    range = 660;
                    offset = -200;
                    break;
                // UserDefined has no fixed curve, so it gets a wide span starting at -273.
                case States.UserDefined:
                    range = 1000;
                    offset = -273;
                    break;
            }

            // The lower bound goes first, then the upper bound, matching the constructor's
            // argument order in the TC parameter.
            ProvidedUiParameter = new NumericLimiter(offset, range);
        }

        /// <summary>
        /// The limiter is replaced with a new object on each change rather than updated in place,
        /// and the setter is public, so outside code can also overwrite it.
        /// </summary>
        public NumericLimiter ProvidedUiParameter { get; set; }
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<SensorTypeRtdParameter>()
                .WithVariableId("SensorTypeRtd")
                .WithTitle("Sensor type")
                .WithStates<States>();
        }
    }
}
