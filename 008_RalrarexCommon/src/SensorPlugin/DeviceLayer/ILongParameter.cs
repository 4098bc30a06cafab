/*
 * Numeric parameter with a long value, device states and a List of SingleValueBase items.
 */
using System.Collections.Generic;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface ILongParameter : INumericParameter, IHaveDeviceStates
    {
        long Value { get; set; }

        List<SingleValueBase> ValueItems { get; }
    }
}
