using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// A slope operating parameter of CiA 410: bit 0 inverts the slope, bit 1 enables its scaling (the
/// preset and offsets); the slope groups choose one of the four combinations.
/// </summary>
public abstract class SlopeOperatingParameterParameterBase(LongParameter parameter)
    : LongParameterDecoratorBase(parameter), ISlopeOperatingParameterParameter
{
    public enum States
    {
        [Description("No inversion, no scaling")]
        None = 0,

        [Description("Inversion")]
        Inversion = 1,

        [Description("Scaling")]
        Scaling = 2,

        [Description("Inversion and scaling")]
        InversionAndScaling = 3
    }

    protected static IDeviceParameterBuilder CreateBuilder<TParameter>(string variableId, string title)
        where TParameter : SlopeOperatingParameterParameterBase
    {
        return new LongParameterBuilder<TParameter>()
            .WithVariableId(variableId)
            .WithTitle(title)
            .WithState(0, States.None)
            .WithState(1, States.Inversion)
            .WithState(2, States.Scaling)
            .WithState(3, States.InversionAndScaling);
    }
}
