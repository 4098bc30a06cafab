/*
 * Builds a signed state parameter on demand. A SignedStateParameter is created, wrapped in
 * TBuilderOf, given the configured States and registered in ParameterContainer. When IsBuilt
 * reports an earlier build, that instance is returned instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    public class SignedStateParameterBuilder<TBuilderOf> :
        DeviceParameterBuilder<TBuilderOf>,
        IStateParameterBuilder
    where TBuilderOf : IDeviceParameter
    {
        public List<DeviceState> States { get; set; } = new List<DeviceState>();

        protected override IDeviceParameter BuildBaseParameter()
        {
            // Returning the earlier instance keeps the states from being added a second time.
            if (IsBuilt())
                return GetBuiltParameter();

            BuildDependentParameters();

            // A positive UpdateIntervalMs goes to the constructor; zero or less selects the one
            // without an interval.
            var baseParameter = UpdateIntervalMs > 0 ? new SignedStateParameter(Id, SubIndex, UpdateIntervalMs) : new SignedStateParameter(Id, SubIndex);
            var deviceParameter = Activator.CreateInstance(typeof(TBuilderOf), baseParameter) as IDeviceParameter;
            AssignPropertiesTo(deviceParameter);
            ParameterContainer.AddParameter<TBuilderOf>(deviceParameter);
            return deviceParameter;
        }

        protected override void AssignPropertiesTo(IDeviceParameter parameter)
        {
            base.AssignPropertiesTo(parameter);
            // Base values are assigned first; a parameter that is not an IStateParameter then
            // causes ArgumentException.
            if (!(parameter is IStateParameter stateParameter))
                throw new ArgumentException(nameof(parameter));

            // Sorts only when some state has a SortingIndex; states without one sort as
            // ushort.MaxValue, so [null, 3, 1] becomes 1, 3, null, and equal keys keep their list
            // order.
            if (States.Any(state => state.SortingIndex != null))
            {
                States = States.OrderBy(state => state.SortingIndex ?? ushort.MaxValue).ToList();
            }
            States.ForEach(state => stateParameter.AddState(state));
        }
    }
}
