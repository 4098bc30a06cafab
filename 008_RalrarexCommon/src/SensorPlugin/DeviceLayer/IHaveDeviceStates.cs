/*
 * Device states keyed by enum flags. One state is actual, and its title and flag are exposed.
 * States can be added, enumerated, checked or activated by flag, and the assigned flags other than
 * a given one can be listed.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IHaveDeviceStates
    {
        DeviceState ActualDeviceState { get; }
        
        string ActualStateTitle { get; }
        
        Enum ActualStateFlag { get; }
        
        IEnumerable<DeviceState> EnumDeviceStates();
        
        bool IsStateActive(Enum stateFlag);

        void SetActiveState(Enum stateFlag);

        IEnumerable<Enum> GetAssignedStateFlagsExcept(Enum stateFlag);

        void AddState(DeviceState deviceState);
    }
}
