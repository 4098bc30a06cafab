using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.J1939.Device.Exceptions;
using Ralrarex.Common.J1939.Import.Dbc;

namespace Ralrarex.Common.J1939.Device
{
    /// <summary>
    /// Saves the values of a J1939 device's writable SPNs to a parameter file, with the device's part
    /// number and firmware version, and writes them to a device of that part number and firmware
    /// again.
    /// </summary>
    public class SensorParameterManager
    {
        private readonly IConfigurationService _configurationService;

        public SensorParameterManager(IConfigurationService configurationService)
        {
            _configurationService = configurationService;
        }

        public void ExportSpnValuesToFile(J1939Device device, string filePath)
        {
            var identity = (J1939DeviceIdentity)device.Identity;
            var file = new SpnValuesFile
            {
                PartNumber = identity.PartNumber,
                FirmwareVersion = R600VFirmwareVersion.CreateFromString(identity.ApplicationFirmwareVersion)?.ToString(),
                Values = WritableVariables(device).ToDictionary(v => v.Id, v => v.GetValue())
            };
            _configurationService.Export(file, filePath);
        }

        /// <summary>
        /// Refuses a file of another part number or firmware version; writes each value of the file
        /// that names a writable SPN of the device.
        /// </summary>
        public Task ImportSpnValuesFromFile(J1939Device device, string filePath, IProgress<string> progress)
        {
            return Task.Run(() =>
            {
                var file = _configurationService.Import<SpnValuesFile>(filePath);
                var identity = (J1939DeviceIdentity)device.Identity;
                if (file.PartNumber != identity.PartNumber)
                {
                    throw new R600VPartNumberIncompatibleException(file.PartNumber);
                }

                if (file.FirmwareVersion != R600VFirmwareVersion.CreateFromString(identity.ApplicationFirmwareVersion)?.ToString())
                {
                    throw new R600VFirmwareVersionIncompatibleException(file.FirmwareVersion);
                }

                foreach (var variable in WritableVariables(device).Where(v => file.Values.ContainsKey(v.Id)))
                {
                    progress?.Report($"Writing {variable.Id}");
                    if (!variable.SetValue(file.Values[variable.Id]))
                    {
                        throw new ArgumentException($"Value [{file.Values[variable.Id]}] does not fit variable {variable.Id}.");
                    }

                    variable.WriteToDevice();
                }
            });
        }

        private static IEnumerable<ISensorVariable> WritableVariables(J1939Device device)
        {
            return device.Variables.Where(v => v.IsWritable);
        }

        /// <summary>
        /// The parameter file: the device it was saved from and the SPN values by variable id.
        /// </summary>
        [Guid("6D2F4A1B-8E37-4C55-A0B9-3F1E7C2D9A64")]
        public class SpnValuesFile : IConfigurationObject
        {
            public string PartNumber { get; set; }

            public string FirmwareVersion { get; set; }

            public Dictionary<string, object> Values { get; set; } = new Dictionary<string, object>();
        }
    }
}
