/*
 * Builds a state parameter on demand. A StateParameter is created, wrapped in TBuilderOf, given
 * the configured States and registered in ParameterContainer. When IsBuilt reports an earlier
 * build, that instance is returned instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public class StateParameterBuilder<TBuilderOf> :
        DeviceParameterBuilder<TBuilderOf>,
        IStateParameterBuilder
    where TBuilderOf : IDeviceParameter
    {
        public List<DeviceState> States { get; set; } = new List<DeviceState>();

        protected override IDeviceParameter BuildBaseParameter()
        {
            // Returning the earlier instance avoids creating, configuring and registering a second
            // parameter.
            if (IsBuilt())
                return GetBuiltParameter();

            BuildDependentParameters();

            // A positive UpdateIntervalMs selects the constructor with an interval; zero or less
            // uses the other one.
            var baseParameter = UpdateIntervalMs > 0 ? new StateParameter(Id, SubIndex, UpdateIntervalMs) : new StateParameter(Id, SubIndex);
            var deviceParameter = Activator.CreateInstance(typeof(TBuilderOf), baseParameter) as IDeviceParameter;
            AssignPropertiesTo(deviceParameter);
            ParameterContainer.AddParameter<TBuilderOf>(deviceParameter);
            return deviceParameter;
        }

        protected override void AssignPropertiesTo(IDeviceParameter parameter)
        {
            base.AssignPropertiesTo(parameter);
            // Base values are assigned before this check; a parameter that is not an
            // IStateParameter then causes ArgumentException.
            if (!(parameter is IStateParameter stateParameter))
                throw new ArgumentException(nameof(parameter));

            // States without a SortingIndex sort as ushort.MaxValue and keep their relative order,
            // so [2, null, 1] becomes 1, 2, null.
            if (States.Any(state => state.SortingIndex != null))
            {
                States = States.OrderBy(state => state.SortingIndex ?? ushort.MaxValue).ToList();
            }
            States.ForEach(state => stateParameter.AddState(state));
        }
    }
}
