/*
 * Contract for an item with a settable NumberFormat value from the Utils enum, paired with a
 * NumberFormatChanged event that has its own argument type.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveNumberFormat
    {
        event EventHandler<NumberFormatChangedEventArgs> NumberFormatChanged;
        NumberFormat NumberFormat { get; set; }
    }
}
