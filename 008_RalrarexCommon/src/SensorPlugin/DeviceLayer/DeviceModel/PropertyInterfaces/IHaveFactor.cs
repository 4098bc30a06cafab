/*
 * Contract for an item with a settable double Factor and a FactorChanged event that carries
 * FactorChangedEventArgs.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveFactor
    {
        event EventHandler<FactorChangedEventArgs> FactorChanged;
        double Factor { get; set; }
    }
}
