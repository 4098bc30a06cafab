/*
 * Maps ten CANopen device keys to the device model type to use for each device and to the firmware
 * checks that device must pass. Both tables are keyed by a tuple of two unsigned numbers and a
 * nullable CanOpenDeviceTag, and the base provider reads them through the two overridden
 * properties. Each key here has a null tag, and the first number is 95 for eight entries and 236
 * for the two in the EN580C block.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.EAMxxx
{
    /// <summary>
    /// Adds no methods and only supplies the two lookup tables that the base class asks for.
    /// </summary>
    public class EaMxxxDeviceModelTypeProvider : CanOpenDeviceModelTypeProviderBase
    {
        /// <summary>
        /// Each key holds exactly one FirmwareVersionValidation with the AtLeastFirmwareVersion
        /// rule and a minimum version string. For example, key (95, 112) requires "1.7.2" and key
        /// (95, 113) requires "1.9.2". The (95, 1280) entry gives "2.84", which has two parts where
        /// the others have three. The property initializer runs once for each provider instance,
        /// and the collection initializer calls Add, so a repeated key would throw
        /// ArgumentException when the provider is constructed.
        /// </summary>
        protected override Dictionary<Tuple<uint, uint, CanOpenDeviceTag?>, ISensorValidation[]> ValidationsDict { get; } =
            new Dictionary<Tuple<uint, uint, CanOpenDeviceTag?>, ISensorValidation[]>()
            {
                {
                    Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 112u, null), new ISensorValidation[]
                    {
                        new FirmwareVersionValidation(FirmwareValidationRule.AtLeastFirmwareVersion, "1.7.2"),
                    }
                },
                {
                    Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 113u, null), new ISensorValidation[]
                    {
                        new FirmwareVersionValidation(FirmwareValidationRule.AtLeastFirmwareVersion, "1.9.2"),
                    }
                },
                {
                    Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 128u, null), new ISensorValidation[]
                    {
                        new FirmwareVersionValidation(FirmwareValidationRule.AtLeastFirmwareVersion, "1.0.0"),
                    }
                },

                // EAM500
                {
                    Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 1280u, null), new ISensorValidation[]
                    {
                        new FirmwareVersionValidation(FirmwareValidationRule.AtLeastFirmwareVersion, "2.84"),
                    }
                },
                {
                    Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 144u, null), new ISensorValidation[]
                    {
                        new FirmwareVersionValidation(FirmwareValidationRule.AtLeastFirmwareVersion, "1.9.1"),
                    }
                },
                {
                    Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 145u, null), new ISensorValidation[]
                    {
                        new FirmwareVersionValidation(FirmwareValidationRule.AtLeastFirmwareVersion, "1.9.1"),
                    }
                },
                {
                    Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 146u, null), new ISensorValidation[]
                    {
                        new FirmwareVersionValidation(FirmwareValidationRule.AtLeastFirmwareVersion, "1.0.0"),
                    }
                },
                {
                    Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 147u, null), new ISensorValidation[]
                    {
                        new FirmwareVersionValidation(FirmwareValidationRule.AtLeastFirmwareVersion, "1.0.0"),
                    }
                },

                // EN580C
                {
                    Tuple.Create<uint, uint, CanOpenDeviceTag?>(236u, 116u, null), new ISensorValidation[]
                    {
                        new FirmwareVersionValidation(FirmwareValidationRule.AtLeastFirmwareVersion, "2.1.1"),
                    }
                },
                {
                    Tuple.Create<uint, uint, CanOpenDeviceTag?>(236u, 118u, null), new ISensorValidation[]
                    {
                        new FirmwareVersionValidation(FirmwareValidationRule.AtLeastFirmwareVersion, "2.1.1"),
                    }
                },
            };

        /// <summary>
        /// Has the same ten keys as ValidationsDict, so every model type listed here also has a
        /// firmware check. A lookup with a freshly created tuple still finds its entry, because
        /// Tuple compares its components by value and treats two null tags as equal. For example,
        /// the key (95, 1280, null) gives EAMxxxDeviceModel500. A new device added here but not to
        /// ValidationsDict would have no entry in that table.
        /// </summary>
        protected override Dictionary<Tuple<uint, uint, CanOpenDeviceTag?>, Type> DeviceModelTypeDict { get; } =
            new Dictionary<Tuple<uint, uint, CanOpenDeviceTag?>, Type>()
            {
                { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 112u, null), typeof(EAMxxxDeviceModel0070) },
                { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 113u, null), typeof(EAMxxxDeviceModel0071) },
                { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 128u, null), typeof(EAMxxxDeviceModel580RS) },
                { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 1280u, null), typeof(EAMxxxDeviceModel500) },
                { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 144u, null), typeof(EB360RDeviceModel0090) },
                { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 145u, null), typeof(EB360RDeviceModel0091) },
                { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 146u, null), typeof(EB340RDeviceModel0092) },
                { Tuple.Create<uint, uint, CanOpenDeviceTag?>(95u, 147u, null), typeof(EB340RDeviceModel0093) },
                { Tuple.Create<uint, uint, CanOpenDeviceTag?>(236u, 116u, null), typeof(EN580CSDeviceModel0074) },
                { Tuple.Create<uint, uint, CanOpenDeviceTag?>(236u, 118u, null), typeof(EN580CMDeviceModel0076) },
            };
    }
}
