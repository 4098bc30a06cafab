/*
 * Passes or fails a sensor on its firmware version. Execute takes the version string of a CANopen
 * device and splits it and the required version into numbers. It compares them number by number,
 * and a missing trailing number counts as 0, so "1.5" equals "1.5.0".
 */
using System;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

/// <summary>
/// Checks a CANopen device's firmware version (what its identification found, else its software
/// version, 100Ah) against the version a plugin was written for, by the rule given. Versions are
/// compared by their numbers ("V1.5.11": 1, 5, 11; "1.02" equals "1.2").
/// </summary>
public class FirmwareVersionValidation : ISensorValidation
{
    private readonly FirmwareValidationRule _rule;
    private readonly string _version;

    public FirmwareVersionValidation(FirmwareValidationRule rule, string version)
    {
        _rule = rule;
        _version = version;
    }

    public SensorValidationResult Execute(ISensor sensor)
    {
        // Any sensor that is not a CanOpenDevice, null included, counts as telling no version.
        var deviceVersion = sensor is CanOpenDevice device ? device.FirmwareVersion : null;
        if (string.IsNullOrWhiteSpace(deviceVersion))
        {
            // Without a version, only the Included_or_Default_or_InRange rule passes, yet the
            // message is returned either way.
            return new SensorValidationResult(_rule == FirmwareValidationRule.Included_or_Default_or_InRange,
                "The device tells no firmware version.");
        }

        var comparison = Compare(Numbers(deviceVersion), Numbers(_version));
        // ExactFirmwareVersion needs equal numbers; every other rule passes at the required
        // version or newer. For example, 1.6 against 1.5.11 is decided at the second number, 6
        // against 5, and passes.
        var passed = _rule == FirmwareValidationRule.ExactFirmwareVersion ? comparison == 0 : comparison >= 0;
        return new SensorValidationResult(passed, passed
            ? null
            : $"Firmware version {deviceVersion} of the device is not supported.\nThe add-on requires version {_version}" +
              (_rule == FirmwareValidationRule.ExactFirmwareVersion ? "." : " or newer."));
    }

    /// <summary>
    /// Each dot-separated part keeps only its digits; a part with no digits, or with too many
    /// digits to fit an int, reads as 0.
    /// </summary>
    private static int[] Numbers(string version) => version.Split('.')
        .Select(part => int.TryParse(new string(part.Where(char.IsDigit).ToArray()), out var number) ? number : 0).ToArray();

    private static int Compare(int[] left, int[] right)
    {
        for (var i = 0; i < Math.Max(left.Length, right.Length); i++)
        {
            var difference = (i < left.Length ? left[i] : 0).CompareTo(i < right.Length ? right[i] : 0);
            if (difference != 0)
            {
                return difference;
            }
        }

        return 0;
    }
}
