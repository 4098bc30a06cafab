/*
 * Exposes the day field of the packed user date as its own parameter, limited to 1 through 31 and
 * titled Day.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

/// <summary>
/// Marker interface that adds no members to ILongParameter and gives the day parameter a distinct
/// type.
/// </summary>
public interface ICalculatedUserDateDayParameter : ILongParameter
{
}

/// <summary>
/// CalculatedUserDateDayParameter is a specialized parameter for handling the day part of a user date.
/// </summary>
public class CalculatedUserDateDayParameter : CalculatedUserDateParameterBase
                                            , ICalculatedUserDateDayParameter
{
    #region Constructors
    
    /// <summary>
    /// DatePart.Day makes the base class read and write only the low byte of the source date.
    /// </summary>
    public CalculatedUserDateDayParameter(CalculatedLongParameter parameter)
                    : base(parameter, DatePart.Day)
    {
    }

    #endregion

    #region Base Implementation

    /// <summary>
    /// The 1 to 31 range is fixed, so it does not change with the month or year held in the same
    /// date.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new CalculatedLongParameterBuilder<CalculatedUserDateDayParameter>()
            .WithMinLimit(1)
            .WithMaxLimit(31)
            .WithSourceParameter<UserDateParameter>()
            .WithTitle("Day");

    #endregion
}
