/*
 * Presents one field of a date packed into a single integer as its own parameter: year in bits 16
 * and up, month in bits 8 to 15, day in bits 0 to 7. Reads unpack the chosen field from the
 * source's Value. Writes unpack all three fields, replace one, and pack them back into the
 * source's ScaledValue, so the other two fields are kept.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

/// <summary>
/// CalculatedUserDateParameterBase is a base class for handling user dates in a specific format.
/// </summary>
public class CalculatedUserDateParameterBase : CalculatedLongParameterDecoratorBase
{
    /// <summary>
    /// Chooses which field this instance reads and writes; it is fixed at construction.
    /// </summary>
    private readonly DatePart _datePart;

    #region Constructors
    
    public CalculatedUserDateParameterBase(CalculatedLongParameter parameter, DatePart datePart)
        : base(parameter)
    {
        _datePart = datePart;
        // Both hooks go onto the wrapped parameter, so its value is computed from and written back
        // to the source date.
        parameter.CalcScaledValueFunc = CalcScaledValueFunc;
        parameter.WriteScaledValueAction = WriteScaledValue;
    }

    #endregion

    #region Base Implementation
    
    private void WriteScaledValue(ICollection<IDeviceParameter> arg, double newValue)
    {
        var sourceParameter = GetSourceParameter<IUserDateParameter>();
        ExtractDateFromUint((uint)sourceParameter.Value, out var year, out var month, out var day);

        switch (_datePart)
        {
            case DatePart.Day:
                // The cast truncates any fraction, so 12.7 stores day 12.
                day = (int)newValue;
                break;
            case DatePart.Month:
                month = (int)newValue;
                break;
            case DatePart.Year:
                year = (int)newValue;
                break;
        }

        // For example, year 2024, month 12 and day 31 pack to 132647967.
        sourceParameter.ScaledValue = CombineDateParts(year, month, day);
    }
    
    private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
    {
        // With no source date present the field reads as 0.
        return !HasSourceParameter<IUserDateParameter>() 
                ? 0
                : ExtractDatePart((uint)GetSourceParameter<IUserDateParameter>().Value, _datePart);
    }

    #endregion
    
    private static void ExtractDateFromUint(long value, out int year, out int month, out int day)
    {
        year = (int)((value >> 16) & 0xFFFF);
        month = (int)((value >> 8) & 0xFF);
        day = (int)(value & 0xFF);
    }

    /// <summary>
    /// Only day is masked to its byte; month and year are shifted as given.
    /// </summary>
    private static long CombineDateParts(int year, int month, int day) =>
        (year << 16) | (month << 8) | (day & 0xFF);
    
    /// <summary>
    /// A value outside the three enum members throws here, whereas the write switch leaves the date
    /// unchanged.
    /// </summary>
    private static int ExtractDatePart(uint value, DatePart part) =>
        part switch
        {
            DatePart.Year => (int)((value >> 16) & 0xFFFF),
            DatePart.Month => (int)((value >> 8) & 0xFF),
            DatePart.Day => (int)(value & 0xFF),
            _ => throw new ArgumentOutOfRangeException(nameof(part), "Invalid date part.")
        };

    public enum DatePart
    {
        /// <summary>
        /// The day part of a user date
        /// </summary>
        Day,
        /// <summary>
        /// The month part of a user date
        /// </summary>
        Month,
        /// <summary>
        /// The year part of a user date
        /// </summary>
        Year
    }
}
