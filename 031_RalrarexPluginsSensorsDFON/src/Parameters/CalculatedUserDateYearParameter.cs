/*
 * Exposes the year field of the packed user date as its own parameter, limited to 1 through 9999
 * and titled Year.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

/// <summary>
/// Marker interface that adds no members to ILongParameter and gives the year parameter a distinct
/// type.
/// </summary>
public interface ICalculatedUserDateYearParameter : ILongParameter
{
}

/// <summary>
/// CalculatedUserDateYearParameter is a specialized parameter for handling the year part of a user date.
/// </summary>
public class CalculatedUserDateYearParameter : CalculatedUserDateParameterBase
                                             , ICalculatedUserDateYearParameter
{
    #region Constructors
    
    /// <summary>
    /// DatePart.Year makes the base class read and write bits 16 and up of the source date.
    /// </summary>
    public CalculatedUserDateYearParameter(CalculatedLongParameter parameter)
        : base(parameter, DatePart.Year)
    {
    }

    #endregion

    #region Base Implementation

    /// <summary>
    /// 9999 is well under the 65535 that the 16-bit year field can hold when it is unpacked.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new CalculatedLongParameterBuilder<CalculatedUserDateYearParameter>()
            .WithMinLimit(1)
            .WithMaxLimit(9999)
            .WithSourceParameter<UserDateParameter>()
            .WithTitle("Year");

    #endregion
}
