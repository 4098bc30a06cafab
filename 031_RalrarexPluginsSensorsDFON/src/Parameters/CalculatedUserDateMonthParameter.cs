/*
 * Exposes the month field of the packed user date as its own parameter, limited to 1 through 12
 * and titled Month.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

/// <summary>
/// Marker interface that adds no members to ILongParameter and gives the month parameter a distinct
/// type.
/// </summary>
public interface ICalculatedUserDateMonthParameter : ILongParameter
{
}

/// <summary>
/// CalculatedUserDateMonthParameter is a specialized parameter for handling the month part of a user date.
/// </summary>
public class CalculatedUserDateMonthParameter : CalculatedUserDateParameterBase
                                              , ICalculatedUserDateMonthParameter
{
    #region Constructors
    
    /// <summary>
    /// DatePart.Month makes the base class read and write only bits 8 to 15 of the source date.
    /// </summary>
    public CalculatedUserDateMonthParameter(CalculatedLongParameter parameter)
        : base(parameter, DatePart.Month)
    {
    }

    #endregion

    #region Base Implementation

    /// <summary>
    /// The source is the same user date parameter that the day and year parameters decorate, so all
    /// three edit one stored value.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new CalculatedLongParameterBuilder<CalculatedUserDateMonthParameter>()
            .WithMinLimit(1)
            .WithMaxLimit(12)
            .WithSourceParameter<UserDateParameter>()
            .WithTitle("Month");

    #endregion
}
