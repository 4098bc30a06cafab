using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions
{
    /// <summary>
    /// State helpers for builders of parameters that map raw values to device states; any other
    /// builder throws ArgumentException.
    /// </summary>
    public static class ParameterWithStatesBuilderExtensions
    {
        /// <summary>
        /// The same for states listed one by one.
        /// </summary>
        public static IDeviceParameterBuilder WithOverwritingStates(this IDeviceParameterBuilder builder, params DeviceState[] states)
        {
            return builder.WithOverwritingStates((IEnumerable<DeviceState>)states);
        }

        /// <summary>
        /// Replaces the whole state list with a copy of the sequence.
        /// </summary>
        public static IDeviceParameterBuilder WithOverwritingStates(this IDeviceParameterBuilder builder, IEnumerable<DeviceState> states)
        {
            GetStatesBuilder(builder).States = states.ToList();
            return builder;
        }

        public static IDeviceParameterBuilder WithState(this IDeviceParameterBuilder builder, DeviceState state)
        {
            GetStatesBuilder(builder).States.Add(state);
            return builder;
        }

        public static IDeviceParameterBuilder WithState(this IDeviceParameterBuilder builder, long stateValue, Enum stateFlag)
        {
            return builder.WithState(new DeviceState(stateValue, stateFlag));
        }

        /// <summary>
        /// A state listed at the given place among the parameter's states.
        /// </summary>
        public static IDeviceParameterBuilder WithState(this IDeviceParameterBuilder builder, long stateValue, ushort sortingIndex, Enum stateFlag)
        {
            return builder.WithState(new DeviceState(stateValue, stateFlag, sortingIndex));
        }

        /// <summary>
        /// Adds one state per member of the enum, its numeric value being the raw device value.
        /// </summary>
        public static IDeviceParameterBuilder WithStates<TStates>(this IDeviceParameterBuilder builder) where TStates : struct, Enum
        {
            var statesBuilder = GetStatesBuilder(builder);
            foreach (TStates flag in Enum.GetValues(typeof(TStates)))
            {
                statesBuilder.States.Add(new DeviceState(Convert.ToInt64(flag), flag));
            }

            return builder;
        }

        /// <summary>
        /// The state with this raw value, which must be among the states set before, is used while
        /// the device value matches none.
        /// </summary>
        public static IDeviceParameterBuilder WithDefaultState(this IDeviceParameterBuilder builder, long stateValue)
        {
            var statesBuilder = GetStatesBuilder(builder);
            statesBuilder.DefaultState = statesBuilder.States.FirstOrDefault(state => state.Value == stateValue)
                                         ?? throw new ArgumentException($"No state with value {stateValue} was added");
            return builder;
        }

        /// <summary>
        /// Sorts the states by raw value in ascending order.
        /// </summary>
        public static IDeviceParameterBuilder SortStates(this IDeviceParameterBuilder builder)
        {
            GetStatesBuilder(builder).States.Sort((deviceState1, deviceState2) => deviceState1.Value.CompareTo(deviceState2.Value));
            return builder;
        }

        private static IHaveStatesParameterBuilder GetStatesBuilder(IDeviceParameterBuilder builder)
        {
            return ParameterBuilderExtensions.GetCapability<IHaveStatesParameterBuilder>(builder);
        }
    }
}
