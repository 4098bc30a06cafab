using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;

/// <summary>
/// The resolution of the slope values (object 6000h of CiA 410), in 0.001°: 1, 10, 100 or 1000.
/// The slope signals, presets and offsets take their factor and number format from it, so they
/// show degrees with as many decimals as the resolution has.
/// </summary>
public class ResolutionParameter : LongParameterDecoratorBase, IFactorProvidingParameter, INumberFormatProvidingParameter
{
    public ResolutionParameter(LongParameter parameter) : base(parameter)
    {
        ValueChanged += (_, _) => UpdateFactorAndNumberFormat();
    }

    public enum States
    {
        [Description("0.001°")]
        Resolution0001 = 1,

        [Description("0.01°")]
        Resolution001 = 10,

        [Description("0.1°")]
        Resolution01 = 100,

        [Description("1°")]
        Resolution1 = 1000
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ResolutionParameter>()
            .WithVariableId("6000_Resolution")
            .WithTitle("Resolution")
            .WithState(1, States.Resolution0001)
            .WithState(10, States.Resolution001)
            .WithState(100, States.Resolution01)
            .WithState(1000, States.Resolution1);
    }

    /// <summary>
    /// A value that is none of the four resolutions leaves factor and number format as they are.
    /// </summary>
    private void UpdateFactorAndNumberFormat()
    {
        NumberFormat? numberFormat = Value switch
        {
            1 => NumberFormat.ThreeDecimal,
            10 => NumberFormat.TwoDecimal,
            100 => NumberFormat.OneDecimal,
            1000 => NumberFormat.Integer,
            _ => null
        };
        if (numberFormat != null)
        {
            Factor = Value * 0.001;
            NumberFormat = numberFormat.Value;
        }
    }
}
