/*
 * Defines the output filter's distance selection as a long parameter whose allowed values come
 * from the DistanceSelectionStates enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Output
{
    public class OutputDistanceSelectionParameter : LongParameterDecoratorBase
    {
        public OutputDistanceSelectionParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The variable ID string names the device variable, while the shorter title is the name
        /// shown for it. The enum type argument supplies the list of choices.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<OutputDistanceSelectionParameter>()
                .WithVariableId("ALGO Filter Distance selection")
                .WithTitle("Distance selection")
                .WithStates<DistanceSelectionStates>();
    }
}
