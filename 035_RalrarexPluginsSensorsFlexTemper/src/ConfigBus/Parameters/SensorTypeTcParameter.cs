/*
 * Defines the thermocouple type setting as a long parameter whose values are the States enum. On
 * each value change the handler picks the lower and upper temperature limits for the chosen type
 * and stores them in ProvidedUiParameter as a NumericLimiter. The constructor seeds the limiter
 * with -200 to 2300 and subscribes the handler; Dispose unsubscribes it. The static builder
 * registers the enum as the parameter's states under the variable id SensorTypeTc.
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
    public class SensorTypeTcParameter : LongParameterDecoratorBase, ISensorTypeTcParameter
    {
        /// <summary>
        /// The members' numeric values are the stored long values, and each Description repeats the
        /// range set for that type in the handler.
        /// </summary>
        public enum States
        {
            [Description("B, 100...1820°C")]
            B = 0,
            [Description("E, -270...1000°C")]
            E = 1,
            [Description("J, -210...1200°C")]
            J = 2,
            [Description("K, -250...1390°C")]
            K = 3,
            [Description("L, -200...900°C")]
            L = 4,
            [Description("N, -200...1300°C")]
            N = 5,
            [Description("R, -50...1750°C")]
            R = 6,
            [Description("S, -50...1750°C")]
            S = 7,
            [Description("T, -250...400°C")]
            T = 8,
            [Description("U, -200...600°C")]
            U = 9,
            [Description("W3, 0...2300°C")]
            W3 = 10,
            [Description("W5, 0...2300°C")]
            W5 = 11,
            [Description("User defined")]
            UserDefined = 12,
        }

        public SensorTypeTcParameter(LongParameter parameter) : base(parameter)
        {
            ValueChanged += SensorTypeTcParameter_ValueChanged;
            // The starting limiter matches the default branch of the handler, so before any change
            // the widest span of all types applies.
            ProvidedUiParameter = new NumericLimiter(-200, 2300);
        }

        public override void Dispose()
        {
            // Unsubscribes before base disposal so that the handler can no longer run on a
            // disposed instance.
            ValueChanged -= SensorTypeTcParameter_ValueChanged;
            base.Dispose();
        }
        
        /// <summary>
        /// The sender and event arguments are not read; the limits come only from ActualStateFlag,
        /// the state after the change.
        /// </summary>
        private void SensorTypeTcParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) 
        {
            float upperLimit;
            float lowerLimit;

            // Both locals are assigned in every branch, including default, so the compiler accepts
            // them as definitely assigned before the limiter is built.
            switch (ActualStateFlag)
            {
                case States.B:
                    lowerLimit = 100;
                    upperLimit = 1820;
                    break;
                case States.E:
                    lowerLimit = -270;
                    upperLimit = 1000;
                    break;
                case States.J:
                    lowerLimit = -210;
                    upperLimit = 1200;
                    break;
                case States.K:
                    lowerLimit = -250;
                    upperLimit = 1390;
                    break;
                case States.L:
                    lowerLimit = -200;
                    upperLimit = 900;
                    break;
                case States.N:
                    lowerLimit = -200;
                    upperLimit = 1300;
                    break;
                // R and S share the same range, -50 to 1750, so they fall through to one case.
                case States.R:
                case States.S:
                    lowerLimit = -50;
                    upperLimit = 1750;
                    break;
                case States.T:
                    lowerLimit = -250;
                    upperLimit = 400;
                    break;
                case States.U:
                    lowerLimit = -200;
                    upperLimit = 600;
                    break;
                // W3 and W5 share 0 to 2300.
                case States.W3:
                case States.W5:
                    lowerLimit = 0;
                    upperLimit = 2300;
                    break;
                // Covers UserDefined and any value outside the enum, giving -200 to 2300, the same
                // span as the constructor.
                default:
                    lowerLimit = -200;
                    upperLimit = 2300;
                    break;
            }

            // For example, selecting K stores a limiter from -250 to 1390.
            ProvidedUiParameter = new NumericLimiter(lowerLimit, upperLimit);
        }

        public NumericLimiter ProvidedUiParameter { get; set; }
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<SensorTypeTcParameter>()
                .WithVariableId("SensorTypeTc")
                .WithTitle("Sensor type")
                .WithStates<States>();
        }
    }
}
