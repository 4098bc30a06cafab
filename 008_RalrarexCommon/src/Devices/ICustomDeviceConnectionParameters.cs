/*
 * Connection parameters that can be cloned and expose their settings as string key/value pairs.
 */
using MoreLinq;
using System;
using System.Collections.Generic;

namespace Ralrarex.Common.Devices
{
    public interface ICustomDeviceConnectionParameters : IDeviceConnectionParameters, ICloneable
    {
        IDictionary<string, string> GetParameters();
    }
}
