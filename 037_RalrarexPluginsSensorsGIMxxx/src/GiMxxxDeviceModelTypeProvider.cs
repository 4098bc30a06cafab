/*
 * Maps a CANopen device's vendor number, product number and optional dimension tag to a concrete
 * device model type, and to the firmware version checks for that device. Both tables are get-only
 * properties that override the base class and are filled by initializers when each provider
 * instance is built. They share one key shape, so the same identity tuple indexes either table.
 * Ten model types are listed, and the GIM700 entries tell their variants apart by product numbers
 * 96 and 97 with a null tag, not by OneDim and TwoDim.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Devices.CanOpen;

namespace Ralrarex.Plugins.Sensors.GIMxxx
{
    /// <summary>
    /// Supplies data only: no methods are overridden here, just the two keyed tables.
    /// </summary>
    public class GiMxxxDeviceModelTypeProvider : CanOpenDeviceModelTypeProviderBase
    {
        /// <summary>
        /// Keys are (vendor, product, tag). Tuple compares items by value, and a null tag matches
        /// only a null-tag key, never OneDim or TwoDim. A repeated key throws when this initializer
        /// runs.
        /// </summary>
        protected override Dictionary<Tuple<uint, uint, CanOpenDeviceTag?> , Type> DeviceModelTypeDict { get; } = new Dictionary<Tuple<uint, uint, CanOpenDeviceTag?> , Type>()
        {
            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95, 1344, CanOpenDeviceTag.OneDim), typeof(GIM140DeviceModel1Dim0540)},
            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95, 1344, CanOpenDeviceTag.TwoDim), typeof(GIM140DeviceModel2Dim0540)},

            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(236, 64, CanOpenDeviceTag.OneDim), typeof(GIM500DeviceModel1Dim0040)},
            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(236, 64, CanOpenDeviceTag.TwoDim), typeof(GIM500DeviceModel2Dim0040)},

            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(236, 1536, CanOpenDeviceTag.OneDim), typeof(Gim600DeviceModel1Dim0600)},
            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(236, 1536, CanOpenDeviceTag.TwoDim), typeof(Gim600DeviceModel2Dim0600)},
            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(236, 1537, CanOpenDeviceTag.OneDim), typeof(Gim600DrDeviceModel1Dim0601)},
            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(236, 1537, CanOpenDeviceTag.TwoDim), typeof(Gim600DrDeviceModel2Dim0601)},

            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(236, 96, null), typeof(GIM700DeviceModel1Dim0060)},
            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(236, 97, null), typeof(GIM700DeviceModel2Dim0061)},
        };

        /// <summary>
        /// Each key listed here carries one FirmwareVersionValidation with rule
        /// Included_or_Default_or_InRange and a version string, and the version can differ by tag
        /// for the same product, for example 95/1344 uses "1.5.11" for OneDim but "1.5.5" for
        /// TwoDim. The keys 236/1536 and 236/1537 appear in DeviceModelTypeDict but this table
        /// holds nothing for them. Keys must match the first table exactly, including the null tag
        /// for 236/96 and 236/97.
        /// </summary>
        protected override Dictionary<Tuple<uint, uint, CanOpenDeviceTag?>, ISensorValidation[]> ValidationsDict { get; } = new Dictionary<Tuple<uint, uint, CanOpenDeviceTag?>, ISensorValidation[]>()
        {
            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95, 1344, CanOpenDeviceTag.OneDim), new ISensorValidation[]{ new FirmwareVersionValidation(FirmwareValidationRule.Included_or_Default_or_InRange, "1.5.11") } },
            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95, 1344, CanOpenDeviceTag.TwoDim), new ISensorValidation[]{ new FirmwareVersionValidation(FirmwareValidationRule.Included_or_Default_or_InRange, "1.5.5") } },

            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(236, 64, CanOpenDeviceTag.OneDim), new ISensorValidation[]{ new FirmwareVersionValidation(FirmwareValidationRule.Included_or_Default_or_InRange, "1.02") } },
            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(236, 64, CanOpenDeviceTag.TwoDim), new ISensorValidation[]{ new FirmwareVersionValidation(FirmwareValidationRule.Included_or_Default_or_InRange, "1.02") } },

            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(236, 96, null), new ISensorValidation[]{ new FirmwareVersionValidation(FirmwareValidationRule.Included_or_Default_or_InRange, "1.14.2") } },
            { Tuple.Create<uint, uint, CanOpenDeviceTag?>(236, 97, null), new ISensorValidation[]{ new FirmwareVersionValidation(FirmwareValidationRule.Included_or_Default_or_InRange, "1.14.2") } },
        };

    }
}
