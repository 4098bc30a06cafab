using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators
{
    /// <summary>
    /// Passes an IO-Link sensor whose IODD document version ("V1.1" or "1.1": major.minor) is at
    /// least the major.minor the plugin was written for; a sensor without an IODD passes unchecked.
    /// The rule of Ralrarex.Visuals' older IoddValidator: a three-part version has the wrong format,
    /// and the patch number the plugins hand in is not compared.
    /// </summary>
    public class IoddValidator : ISensorValidation
    {
        private readonly int _major;
        private readonly int _minor;

        public IoddValidator(int major, int minor = 0, int patch = 0)
        {
            _major = major;
            _minor = minor;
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

            var versionNumbers = ioddVersion.TrimStart('V').Split('.');
            if (versionNumbers.Length != 2 || !int.TryParse(versionNumbers[0], out var major) || !int.TryParse(versionNumbers[1], out var minor))
            {
                return new SensorValidationResult(false, "IODD version [" + ioddVersion + "] has wrong format.");
            }

            if (major < _major || major == _major && minor < _minor)
            {
                return new SensorValidationResult(false, string.Format(
                    "IODD with version {0} is out-dated. \nPlugin requires version V{1}.{2}. \nPlease update IODD and restart the application.",
                    ioddVersion, _major, _minor));
            }

            return new SensorValidationResult(true);
        }
    }
}
