/*
 * Checks that an IO-Link sensor's IODD document version is well formed and not older than the
 * version the device model requires. Sensors without an IODD pass unchecked. Each failure throws
 * InvalidIoddException. The version format is parsed first, and only then is it compared with the
 * model.
 */
using System;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Visuals.Exceptions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Visuals.Utils
{
    public static class IoddValidator
    {
        public static void ValidateIodd(IIoLinkSensor sensor, IDeviceModel deviceModel)
        {
            if (!sensor.HasIodd) return;
            // If IoddExt or Iodd is null, the version is null and is reported as not found.
            var ioddVersion = sensor.IoddExt?.Iodd?.DocumentVersion;

            if (string.IsNullOrEmpty(ioddVersion))
            {
                throw new InvalidIoddException("IODD version not found for device.");
            }

            CheckIoddVersionFormat(ioddVersion, out var major, out var minor);

            IoddVersionIsUpToDate(deviceModel, ioddVersion, major, minor);
        }

        private static void IoddVersionIsUpToDate(IDeviceModel deviceModel, string ioddVersion, int major, int minor)
        {
            // A major version that is lower, or an equal major with a lower minor, counts as
            // outdated. With 1.3 required, V1.2 throws and V2.0 passes.
            if (major < deviceModel.IoddMajorVersion ||
                major == deviceModel.IoddMajorVersion && minor < deviceModel.IoddMinorVersion)
            {
                throw new InvalidIoddException(string.Format("IODD with version {0} is out-dated. \nPlugin requires version V{1}.{2}. \nPlease update IODD and restart the application.",
                    ioddVersion, deviceModel.IoddMajorVersion, deviceModel.IoddMinorVersion));
            }
        }

        private static void CheckIoddVersionFormat(string ioddVersion, out int major, out int minor)
        {
            // Only leading uppercase 'V' characters are removed. "V1.1" splits into "1" and "1". A
            // lowercase "v1.1" or "V1.1.2" fails the check below.
            var versionNumbers = ioddVersion.TrimStart('V').Split('.');

            if (versionNumbers.Length == 2 && int.TryParse(versionNumbers[0], out major) && int.TryParse(versionNumbers[1], out minor))
            {
                return;
            }

            throw new InvalidIoddException("IODD version [" + ioddVersion + "] has wrong format.");
        }
    }
}
