/*
 * Gets and sets a value of type T, also readable as a double, and raises ValueChanged with typed
 * event arguments.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.ValueHandler
{
    public interface IValueHandler<T>
    {
        event EventHandler<ValueChangedEventArgs<T>> ValueChanged;

        T GetValue();

        double GetValueAsDouble();

        void SetValue(T value);
    }
}
