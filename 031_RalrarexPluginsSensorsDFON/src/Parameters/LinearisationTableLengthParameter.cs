/*
 * Exposes the number of linearisation table steps as a long parameter read from the device
 * variable "Steps in linearity table ", with no sub-index set here.
 */
namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

public interface ILinearisationTableLengthParameter : ILongParameter
{
}

public class LinearisationTableLengthParameter : LongParameterDecoratorBase, ILinearisationTableLengthParameter
{
    public LinearisationTableLengthParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The limits 2 and 30 set the declared range of the step count, so values such as 1 or 31
        // fall outside it.
        return new LongParameterBuilder<LinearisationTableLengthParameter>()
            .WithVariableId("Steps in linearity table ")
            .WithTitle("Linearisation table length")
            .WithMinLimit(2.0)
            .WithMaxLimit(30.0);
    }
}
