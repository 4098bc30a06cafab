/*
 * Picks the device model type for a sensor. Only IO-Link sensors whose VendorId is 0x15e are
 * matched; their DeviceId then selects one of fourteen MinetroDeviceModel types, and every other
 * sensor gets null.
 */
using System;

using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.Minetro
{
  public class MinetroDeviceModelTypeProvider : IDeviceModelTypeProvider
  {
    public Type GetDeviceModelType(ISensor sensor)
    {
      // Sensors that are not IIoLinkSensor skip this block and reach the final null.
      if (sensor is IIoLinkSensor ioLinkSensor)
      {
        if (ioLinkSensor.VendorId != 0x15e)
        {
          return null;
        }

        // For example, DeviceId 0x1ff returns MinetroDeviceModel511 and 0x12D returns
        // MinetroDeviceModel301.
        switch (ioLinkSensor.DeviceId)
        {
          case 0x1ff:
          {
            return typeof(MinetroDeviceModel511);
          }

          case 0x207:
          {
            return typeof(MinetroDeviceModel519);
          }

          case 0x137:
          {
            return typeof(MinetroDeviceModel311);
          }

          case 0x16b:
          {
            return typeof(MinetroDeviceModel363);
          }

          case 0x1f5:
          {
            return typeof(MinetroDeviceModel501);
          }

          case 0x12D:
          {
            return typeof(MinetroDeviceModel301);
          }

          case 0x1F7:
          {
            return typeof(MinetroDeviceModel503);
          }

          case 0x12F:
          {
            return typeof(MinetroDeviceModel303);
          }

          case 0x167:
          {
            return typeof(MinetroDeviceModel359);
          }

          case 0x1fa:
          {
            return typeof(MinetroDeviceModel506);
          }

          case 0x1f8:
          {
            return typeof(MinetroDeviceModel504);
          }

          case 0x15f:
          {
            return typeof(MinetroDeviceModel351);
          }

          case 0x161:
          {
            return typeof(MinetroDeviceModel353);
          }

          case 0x169:
          {
            return typeof(MinetroDeviceModel361);
          }

          // An unlisted DeviceId from this vendor still gets no model type.
          default:
          {
            return null;
          }
        }
      }

      return null;
    }
  }
}
