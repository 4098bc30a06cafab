using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    /// <summary>
    /// Builds a StateParameter (an unsigned device value read as one of its named states) bound to
    /// Id and SubIndex, wrapped into TBuilderOf: the state parameters of the older generation
    /// (DeviceModel.Parameter.*) take one in their constructor.
    /// </summary>
    public class StateParameterBuilder<TBuilderOf> : DeviceParameterBuilder<TBuilderOf>, IHaveStatesParameterBuilder
        where TBuilderOf : IDeviceParameter
    {
        #region Properties

        public List<DeviceState> States { get; set; } = new List<DeviceState>();

        public DeviceState DefaultState { get; set; }

        #endregion

        #region Methods

        protected override IDeviceParameter CreateBaseParameter()
        {
            return UpdateIntervalMs > 0 ? new StateParameter(Id, SubIndex, UpdateIntervalMs) : new StateParameter(Id, SubIndex);
        }

        protected override void AssignPropertiesToBuiltParameter()
        {
            base.AssignPropertiesToBuiltParameter();
            var withStates = (IHaveDeviceStates) _builtParameter;
            // States with a SortingIndex come first in that order; the others keep their order.
            foreach (var state in States.OrderBy(state => state.SortingIndex ?? ushort.MaxValue))
            {
                withStates.AddState(state);
            }

            withStates.DefaultDeviceState = DefaultState;
        }

        #endregion
    }

    /// <summary>
    /// Builds a SignedStateParameter (a signed device value read as one of its named states).
    /// </summary>
    public class SignedStateParameterBuilder<TBuilderOf> : StateParameterBuilder<TBuilderOf>
        where TBuilderOf : IDeviceParameter
    {
        protected override IDeviceParameter CreateBaseParameter()
        {
            return UpdateIntervalMs > 0 ? new SignedStateParameter(Id, SubIndex, UpdateIntervalMs) : new SignedStateParameter(Id, SubIndex);
        }
    }
}
