/*
 * The common contract for a device parameter. Changes surface through two events, ValueChanged for
 * the value and VariableStateChanged for the variable state. ValueObject gives untyped access
 * alongside the typed Value of subtypes. Three refresh paths exist: conditional on dynamic or
 * out-of-sync, conditional on error or unread, and forced.
 */
using System;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

public interface IDeviceParameter : IHaveTitle, IDeviceAssignable, IDisposable, IHaveDependentParameters,
    IHaveDependentHistogramBinIntervals,  IManualSyncable, IUseSyncEngine, IHaveWriteOptions, IHaveVariableDecoratorFactory
{
    event EventHandler<ValueChangedEventArgs<object>> ValueChanged;
    event EventHandler<IVariableState> VariableStateChanged;
    object ValueObject { get; set; }
    VariableState VariableState { get; }
    ulong CyclicUpdateTimeMs { get; }
    /// <summary>
    /// The condition is being dynamic or out of sync; its counterpart below triggers on error or
    /// unread state.
    /// </summary>
    void UpdateIfDynamicOrNotInSync();
    void UpdateIfErrorOrUnread();
    void ForceUpdate();
}
