/*
 * Base contract for device parameters. It holds an untyped ValueObject with a ValueChanged event,
 * the variable state, a cyclic update period in milliseconds, and dependent parameters.
 * UpdateIfNecessary and ForceUpdate are its two refresh calls. It also brings in the title,
 * assignment, disposal, sync and persistence contracts.
 */
using System;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IDeviceParameter : IHaveTitle, IDeviceAssignable, IDisposable, IHaveDependentParameters, ISyncable, IPersistent
    {
        event EventHandler<DeviceModel.ValueChangedEventArgs<object>> ValueChanged;

        object ValueObject { get; set; }

        VariableState VariableState { get; }

        ulong CyclicUpdateTimeMs { get; }

        void AddDependentParameter(IDeviceParameter parameter);

        void UpdateIfNecessary();

        void ForceUpdate();
    }
}
