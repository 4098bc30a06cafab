/*
 * Base class for the short-circuit diagnosis flags. It adds a States enum whose Description
 * attributes give display text for 0 (Ok) and 1 (Short circuit), and its constructor forwards the
 * wrapped BooleanParameter.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis
{
    public class ShortCircuitDetectionParameterBase : BooleanParameterDecoratorBase
    {
        public enum States
        {
            [Description("Ok")]
            Ok = 0,

            [Description("Short circuit")]
            ShortCircuit = 1
        }

        public ShortCircuitDetectionParameterBase(BooleanParameter parameter) : base(parameter)
        { }
    }
}
