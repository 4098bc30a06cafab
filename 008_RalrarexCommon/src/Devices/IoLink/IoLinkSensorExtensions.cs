/*
 * Adds two lookups to IO-Link sensors: the device image taken from the IODD asset of the variant
 * matching the sensor's product id, and a predefined parameter variable found by its index.
 */
using System.Linq;
using System.Windows.Media.Imaging;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Devices.IoLink
{
    public static class IoLinkSensorExtensions
    {
        /// <summary>
        /// Returns null when any step fails: no sensor, no IODD, or no device variant whose product
        /// id equals the sensor's.
        /// </summary>
        public static BitmapImage GetSensorImage(this IIoLinkSensor ioLinkSensor)
        {
            if (ioLinkSensor == null)
            {
                return null;
            }

            if (!ioLinkSensor.HasIodd)
            {
                return null;
            }

            var productId = (ioLinkSensor.Identity as IoLinkSensorIdentity)?.ProductId;
            DeviceVariantT deviceVariant = ioLinkSensor.IoddExt.GetDeviceVariant(productId);

            if (deviceVariant == null)
            {
                return null;
            }

            return ioLinkSensor.IoddExt.Iodd.ReadAssetValue(deviceVariant.deviceSymbol);
        }

        /// <summary>
        /// Matches on the item's index only. The result is null when there are no variables, no
        /// match, or a match that is not an ISensorVariable&lt;T&gt;.
        /// </summary>
        public static ISensorVariable<T> GetPredefinedVariable<T>(this IIoLinkSensor sensor, PredefinedDeviceParameter deviceParameter)
        {
            if (sensor.IoddExt?.Variables == null ||
                !sensor.IoddExt.Variables.Any())
            {
                return null;
            }

            return sensor.IoddExt.Variables
                .FirstOrDefault(variable => variable.Item.Index == deviceParameter.Index) as ISensorVariable<T>;
        }
    }
}
