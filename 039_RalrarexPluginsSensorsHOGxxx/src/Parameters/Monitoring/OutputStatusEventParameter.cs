/*
 * Exposes the output status event switch as a long-valued parameter; the static builder sets its
 * variable id and title and takes its two labels from the nested States enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring
{
    public class OutputStatusEventParameter : LongParameterDecoratorBase, IOutputStatusEventParameter
    {
        /// <summary>
        /// On is 1 and Off is 0 by explicit assignment, so reordering the members leaves their
        /// values unchanged; Description gives each label's text.
        /// </summary>
        public enum States
        {
            [Description("On")]
            On = 1,
            [Description("Off")]
            Off = 0
        }
        public OutputStatusEventParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The title matches OutputStatusParameter's, so only the variable id tells the two
            // apart.
            return new LongParameterBuilder<OutputStatusEventParameter>()
                .WithVariableId("SDL_DID_OUTPUT_STATUS_EVENT_ENABLED")
                .WithTitle("Output status")
                .WithStates<States>();
        }
    }
}
