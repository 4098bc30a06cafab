/*
 * Turns the status codes that the device reports in an array parameter into status descriptions.
 * GetBuilder sets the parameter to be polled every 2000 ms. GetActiveWarningsAndErrors compares
 * each reported code byte for byte against CustomStatusDescriptions, which must be non-null before
 * the call. Codes with no matching description are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus
{
    public class DetailedDeviceStateParameter : ArrayParameterDecoratorBase<byte[]>, IDetailedDeviceStateParameter
    {
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new ArrayParameterBuilder<DetailedDeviceStateParameter, byte[]>()
                .WithVariableId("V_DetailedDeviceStatus")
                .WithTitle("Detailed device status")
                .WithUpdateIntervalMs(2000);
        }

        private static readonly ILogger Logger = global::Ralrarex.Common.Logging.Logger<DetailedDeviceStateParameter>.Create();

        public DetailedDeviceStateParameter(ArrayParameter<byte[]> parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Walks Value in order and adds the first description whose ByteArray equals each code, so
        /// a code reported twice adds its description twice. Null entries are skipped.
        /// </summary>
        public IEnumerable<DetailedDeviceStatusDescription> GetActiveWarningsAndErrors()
        {
            // A null description list throws at once instead of giving an empty result.
            if (CustomStatusDescriptions == null)
            {
                throw new NullReferenceException(nameof(CustomStatusDescriptions));
            }

            var activeStatusDescriptions = new List<DetailedDeviceStatusDescription>();

            foreach (var byteArray in Value)
            {
                if (byteArray == null)
                    continue;

                // Any length other than 3 ends the whole scan, whether the array is longer or
                // shorter. The error is logged and only the matches found so far are returned. For
                // example, codes [A, B of 4 bytes, C] give at most A's description.
                if (byteArray.Length != 3)
                {
                    Logger.Error($"ByteArray of {nameof(IDetailedDeviceStateParameter)} is too short (Target: 3, Actual: {byteArray.Length})");
                    return activeStatusDescriptions;
                }

                var activeStatusDescription =
                    CustomStatusDescriptions.FirstOrDefault(description =>
                        description.ByteArray.SequenceEqual(byteArray));

                if (activeStatusDescription != null)
                {
                    activeStatusDescriptions.Add(activeStatusDescription);
                }
            }
            return activeStatusDescriptions;
        }
    }
}
