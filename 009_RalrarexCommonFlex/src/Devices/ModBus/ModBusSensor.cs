/*
 * Represents a ModBus-connected flex sensor that keeps the ModBus application layer it was given
 * and overrides product-ID validation. With that override, a sensor is accepted only when its
 * product ID matches one of two fixed type codes under that code's own rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Protocol.Application.ModBus;
using Ralrarex.Common.Logging;

#nullable enable

namespace Ralrarex.Common.Flex.Devices.ModBus
{
    public class ModBusSensor : FlexSensor
    {
        private const string SensorTypePBMx = "PWBPM";
        private const string SensorTypePBSN = "EF6PW3";

        public ModBusSensor(
            IModBusApplicationLayer applicationLayer,
            FlexDescription flexDescription,
            DeviceInfo deviceInfo,
            List<ISensorVariable> sensorVariables,
            Func<Task>? doPowerCycle,
            INotifyingVariableChangeObserver variableChangeObserver)
            : base(flexDescription, deviceInfo, sensorVariables, doPowerCycle, variableChangeObserver)
        {
            ApplicationLayer = applicationLayer;
        }

        public IModBusApplicationLayer ApplicationLayer { get; }

        protected override void ValidateProductId(ISensorVariable productIdVariable)
        {
            // All NUL characters are removed first, so a zero-padded ID is compared as its visible
            // text only.
            var productId = ((IStringSensorVariable)productIdVariable).Value.Replace("\0", string.Empty);
            var errorMessage = string.Format(ProductIdErrorMessage, productId, Id, Name);

            var deviceId = Id;
            var validation = false;

            if (productId.Contains(SensorTypePBMx))
            {
                // Drops the last character and requires an exact match: "PWBPM7" becomes "PWBPM"
                // and passes, while "XPWBPM7" becomes "XPWBPM" and fails.
                var productCode = productId.Substring(0, productId.Length - 1);
                validation = SensorTypePBMx.Equals(productCode);
            }
            else if (productId.Contains(SensorTypePBSN))
            {
                // The product ID is not compared further here; instead the sensor's Id must equal
                // the decimal CRC string of the fixed code.
                validation = deviceId.Equals(GetCrcValue(SensorTypePBSN));
            }

            if (!validation)
            {
                _logger.Warning(errorMessage);
                throw new InvalidOperationException(errorMessage);
            }
        }

        /// <summary>
        /// Computes the CRC over the UTF-8 bytes, passing the character count as the length, and
        /// formats the first two result bytes as a decimal UInt16.
        /// </summary>
        private static string GetCrcValue(string id)
        {
            id = id.Replace("\0", string.Empty);

            return BitConverter.ToUInt16(Protocol.DataLink.ModBus.Cryptography.CalculateCrc(System.Text.Encoding.UTF8.GetBytes(id), id.Length), 0)
                .ToString();
        }
    }
}
