/*
 * Converts the file info section between its key/value lines and a DescriptionFileInfo. Parse
 * looks each key up among the section's properties and merges the separate date and time keys into
 * one DateTime per time stamp. Serialize splits each stamp back into a time key and a date key in
 * the formats below and hands all pairs, in a fixed key order, to EdsValues.WriteSection. A date
 * or time that does not parse leaves its part at the default instead of failing the read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Reads and writes the file info section. A time stamp is kept as a date key (MM-DD-YYYY) and a
/// time key (hh:mmAM/PM), as CiA 306 writes them.
/// </summary>
public class DescriptionFileInfoParser : IDescriptionFileInfoParser
{
    /// <summary>
    /// MM is the month and mm the minutes; with the invariant culture, tt gives AM or PM, so an
    /// afternoon time of 14:05 is written as 02:05PM.
    /// </summary>
    private const string DateFormat = "MM-dd-yyyy";
    private const string TimeFormat = "hh:mmtt";

    public IDescriptionFileInfo Parse(IEnumerable<KeyValuePair<string, string>> properties)
    {
        // Version and revision are read unsigned and cast to byte, which keeps only the low eight
        // bits, so 257 would become 1.
        return new DescriptionFileInfo
        {
            FileName = properties.Find(DeviceDescriptionFileInfoKeys.FileName),
            FileVersion = (byte)properties.FindUInt(DeviceDescriptionFileInfoKeys.FileVersion),
            FileRevision = (byte)properties.FindUInt(DeviceDescriptionFileInfoKeys.FileRevision),
            EdsVersion = properties.Find(DeviceDescriptionFileInfoKeys.EdsVersion),
            Description = properties.Find(DeviceDescriptionFileInfoKeys.Description),
            CreationTimeStamp = ParseTimeStamp(properties.Find(DeviceDescriptionFileInfoKeys.CreationDate),
                properties.Find(DeviceDescriptionFileInfoKeys.CreationTime)),
            CreatedBy = properties.Find(DeviceDescriptionFileInfoKeys.CreatedBy),
            ModificationTimeStamp = ParseTimeStamp(properties.Find(DeviceDescriptionFileInfoKeys.ModificationDate),
                properties.Find(DeviceDescriptionFileInfoKeys.ModificationTime)),
            ModifiedBy = properties.Find(DeviceDescriptionFileInfoKeys.ModifiedBy),
            LastEds = properties.Find(DeviceDescriptionFileInfoKeys.LastEds),
        };
    }

    public string Serialize(IDescriptionFileInfo descriptionFileInfo)
    {
        // Each time stamp goes out as a time key and a date key. A stamp read by ParseTimeStamp
        // therefore survives a round trip to the minute, and seconds are dropped because neither
        // format has them.
        return EdsValues.WriteSection(DeviceDescriptionFileInfoKeys.SectionName,
            (DeviceDescriptionFileInfoKeys.FileName, descriptionFileInfo.FileName),
            (DeviceDescriptionFileInfoKeys.FileVersion, descriptionFileInfo.FileVersion),
            (DeviceDescriptionFileInfoKeys.FileRevision, descriptionFileInfo.FileRevision),
            (DeviceDescriptionFileInfoKeys.EdsVersion, descriptionFileInfo.EdsVersion),
            (DeviceDescriptionFileInfoKeys.Description, descriptionFileInfo.Description),
            (DeviceDescriptionFileInfoKeys.CreationTime, Format(descriptionFileInfo.CreationTimeStamp, DateOrTime.Time)),
            (DeviceDescriptionFileInfoKeys.CreationDate, Format(descriptionFileInfo.CreationTimeStamp, DateOrTime.Date)),
            (DeviceDescriptionFileInfoKeys.CreatedBy, descriptionFileInfo.CreatedBy),
            (DeviceDescriptionFileInfoKeys.ModificationTime, Format(descriptionFileInfo.ModificationTimeStamp, DateOrTime.Time)),
            (DeviceDescriptionFileInfoKeys.ModificationDate, Format(descriptionFileInfo.ModificationTimeStamp, DateOrTime.Date)),
            (DeviceDescriptionFileInfoKeys.ModifiedBy, descriptionFileInfo.ModifiedBy),
            (DeviceDescriptionFileInfoKeys.LastEds, descriptionFileInfo.LastEds));
    }

    private static DateTime ParseTimeStamp(string date, string time)
    {
        // A missing or unreadable date leaves day at DateTime.MinValue, since TryParseExact sets
        // its out value to default on failure, so the stamp then falls on the first day of year 1.
        DateTime.TryParseExact(date?.Trim(), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var day);
        // The time is upper-cased so that "pm" matches tt. Three forms are accepted, and 02:05PM,
        // 2:05PM and the 24-hour 14:05 all give 14:05. An unreadable time adds nothing, leaving
        // midnight.
        DateTime.TryParseExact(time?.Trim().ToUpperInvariant(), new[] { TimeFormat, "h:mmtt", "HH:mm" }, CultureInfo.InvariantCulture,
            DateTimeStyles.None, out var clock);
        // Only the calendar day of day and the time of day of clock are kept, so a valid date with
        // 02:05PM gives that day at 14:05.
        return day.Date + clock.TimeOfDay;
    }

    private static string Format(DateTime timeStamp, DateOrTime part)
    {
        // Writing uses the same patterns as reading, with the invariant culture so that digits and
        // the AM/PM designators do not depend on the machine's culture.
        return timeStamp.ToString(part == DateOrTime.Date ? DateFormat : TimeFormat, CultureInfo.InvariantCulture);
    }
}
