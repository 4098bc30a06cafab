using System;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators
{
    /// <summary>
    /// Passes an IO-Link sensor whose IODD document version ("V1.1", "1.2.2") is at least the version
    /// the plugin was written for; a sensor without an IODD passes unchecked.
    /// </summary>
    public class IoddValidator : ISensorValidation
    {
        private readonly Version _required;

        public IoddValidator(int major, int minor = 0, int patch = 0)
        {
            _required = new Version(major, minor, patch);
        }

        public SensorValidationResult Execute(ISensor sensor)
        {
            if (sensor is not IIoLinkSensor ioLinkSensor || !ioLinkSensor.HasIodd)
            {
                return new SensorValidationResult(true);
            }

            var ioddVersion = ioLinkSensor.IoddExt?.Iodd?.DocumentVersion;
            if (string.IsNullOrEmpty(ioddVersion))
            {
                return new SensorValidationResult(false, "IODD version not found for device.");
            }

            var parts = ioddVersion.TrimStart('V').Split('.');
            var numbers = parts.Select(p => int.TryParse(p, out var n) ? n : -1).ToArray();
            if (numbers.Length < 2 || numbers.Length > 3 || numbers.Any(n => n < 0))
            {
                return new SensorValidationResult(false, "IODD version [" + ioddVersion + "] has wrong format.");
            }

            var actual = new Version(numbers[0], numbers[1], numbers.Length == 3 ? numbers[2] : 0);
            if (actual < _required)
            {
                return new SensorValidationResult(false, string.Format(
                    "IODD with version {0} is out-dated. \nPlugin requires version V{1}. \nPlease update IODD and restart the application.",
                    ioddVersion, _required));
            }

            return new SensorValidationResult(true);
        }
    }
}
