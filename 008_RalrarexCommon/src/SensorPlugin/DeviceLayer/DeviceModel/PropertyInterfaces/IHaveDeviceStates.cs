using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

/// <remarks>
/// <para>This interface describes the main entry point for the library user (usually GUI).
/// It allows application code to call the methods in this interface on sensor parameters.
/// If the sensor parameter supports the corresponding service (to properly interact with the hardware device via the underlying layers),
/// the interface gets implemented in the type and calls can be performed on it.
/// This allows the GUI to call methods on implementing types only without knowing the concreate type.
/// </para>
/// It uses the methods in the defined <see cref="IHaveDeviceStates"/> interface.
/// </remarks>
public interface IHaveDeviceStates
{
    /// <summary>
    /// State matching the current value. The title and flag below describe this same state.
    /// </summary>
    DeviceState ActualDeviceState { get; }
    string ActualStateTitle { get; }
    Enum ActualStateFlag { get; }

    /// <summary>
    /// State to fall back to, settable so it can be chosen after the states have been added.
    /// </summary>
    DeviceState DefaultDeviceState { get; set; }
    IEnumerable<DeviceState> EnumDeviceStates();
    /// <summary>
    /// True while no state is active yet, for example while a group still holds
    /// BasicParameterStates.Unknown.
    /// </summary>
    bool IsStateUnknown();
    bool IsStateActive(Enum stateFlag);
    /// <summary>
    /// Makes the state with this flag the active one.
    /// </summary>
    void SetActiveState(Enum stateFlag);
    /// <summary>
    /// Returns every assigned state flag except the given ones, for example all modes except
    /// disabled.
    /// </summary>
    IEnumerable<Enum> GetAssignedStateFlagsExcept(params Enum[] stateFlags);
    void AddState(DeviceState deviceState);
}
