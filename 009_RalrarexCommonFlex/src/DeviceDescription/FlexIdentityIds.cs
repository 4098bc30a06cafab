/*
 * Gathers constant string keys for identity and measurement variables. Most equal their member
 * name; ProductIdCpx, AdcRunThrough and the two measurement data keys differ from theirs.
 */
namespace Ralrarex.Common.Flex.DeviceDescription
{
    // ReSharper disable once InconsistentNaming
#pragma warning disable CA1707
    public static class FlexIdentityIds
    {
        public const string ProductId = "ProductId";
        public const string ProductIdCpx = "V";
        public const string ProductionYear = "ProductionYear";
        public const string ProductionMonth = "ProductionMonth";
        public const string ProductionDay = "ProductionDay";
        public const string ProductionDate = "ProductionDate";
        public const string SerialNumber = "SerialNumber";
        public const string HwVersion = "HwVersion";
        public const string FirmwareVersion = "FirmwareVersion";
        public const string FirmwareVersionMajor = "FirmwareVersionMajor";
        public const string FirmwareVersionMinor = "FirmwareVersionMinor";
        public const string ApplicationTag = "ApplicationTag";
        public const string AdcRunThrough = "ADC_Run_Through";
        public const string Measurement = "Measurement";
        /// <summary>
        /// The brackets and ranges are literal parts of these keys, so a lookup must match the text
        /// exactly.
        /// </summary>
        public const string MeasurementDataFirstFrame = "MeasureData[0-127]";
        public const string MeasurementDataSecondFrame = "MeasureData[128-255]";
    }
#pragma warning restore CA1707
}
