/*
 * Holds what the channel-configuration parameters share: a constructor that forwards the
 * LongParameter to LongParameterDecoratorBase, and the States enum their builders use.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Channel
{
    public class IDioChannelConfigurationParameterBase : LongParameterDecoratorBase
    {
        public IDioChannelConfigurationParameterBase(LongParameter parameter)
            : base(parameter)
        { }

        /// <summary>
        /// Values are the explicit ints 0, 1 and 2, each given display text by its Description
        /// attribute.
        /// </summary>
        public enum States : int
        {
            [Description("Automatic/Universal (DIO)")]
            Automatic = 0,

            [Description("Input")]
            Input = 1,

            [Description("Output")]
            Output = 2
        }
    }
}
