/*
 * Exposes output 1's switch type, normally open or normally closed. It reuses the polarity enum
 * from PolarityParameterBase in the SSC base namespace and wraps an existing LongParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1
{
    public class Output1PolarityParameter : PolarityParameterBase, IOutput1PolarityParameter
    {
        public Output1PolarityParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 528 of V_A1_NO_NC, titled Switch type. Device number 0 is paired with
        /// NormallyOpen and 1 with NormallyClosed, so a raw 1 reads as a normally closed contact.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Output1PolarityParameter>()
                                                                   .WithVariableId("V_A1_NO_NC")
                                                                   .WithSubIndex(528)
                                                                   .WithTitle("Switch type")
                                                                   .WithState(new DeviceState(0, States.NormallyOpen))
                                                                   .WithState(new DeviceState(1, States.NormallyClosed));
    }
}
