/*
 * Extensions that manage the DeviceState list of a parameter builder, which maps raw values to
 * enum flags. Only two kinds of builder carry states, IStateParameterBuilder and
 * ILongParameterBuilder. Every public method switches on those two kinds and throws
 * ArgumentException for any other builder. States can be replaced wholesale, appended one at a
 * time, or sorted by value once added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions
{
    public static class ParameterWithStatesBuilderExtensions
    {
        /// <summary>
        /// The same for states listed one by one.
        /// </summary>
        public static IDeviceParameterBuilder WithOverwritingStates(this IDeviceParameterBuilder builder, params DeviceState[] states)
        {
            // The cast forces the IEnumerable overload. Without it, a DeviceState[] argument would
            // bind to this params overload again and the method would call itself forever.
            return builder.WithOverwritingStates((IEnumerable<DeviceState>)states);
        }

        public static IDeviceParameterBuilder WithOverwritingStates(this IDeviceParameterBuilder builder,
            IEnumerable<DeviceState> states)
        {
            switch (builder)
            {
                case IStateParameterBuilder stateBuilder:
                    // ToList makes a new list that replaces any states already set, so earlier
                    // WithState calls are discarded. A null sequence makes ToList throw.
                    stateBuilder.States = states.ToList();
                    break;
                case ILongParameterBuilder longBuilder:
                    longBuilder.States = states.ToList();
                    break;
                default:
                    ThrowParameterTypeOutOfRangeException();
                    break;
            }

            return builder;
        }

        public static IDeviceParameterBuilder WithState(this IDeviceParameterBuilder builder, DeviceState state)
        {
            switch (builder)
            {
                case IStateParameterBuilder stateBuilder:
                    // Appends to the existing list, so States must already hold a list; duplicate
                    // values are not checked.
                    stateBuilder.States.Add(state);
                    break;
                case ILongParameterBuilder longBuilder:
                    longBuilder.States.Add(state);
                    break;
                default:
                    ThrowParameterTypeOutOfRangeException();
                    break;
            }

            return builder;
        }

        public static IDeviceParameterBuilder WithState(this IDeviceParameterBuilder builder, long stateValue,
            Enum stateFlag)
        {
            // The state is constructed before the builder type is checked, so the DeviceState
            // constructor runs even when the switch then throws.
            var state = new DeviceState(stateValue, stateFlag);
            switch (builder)
            {
                case IStateParameterBuilder stateBuilder:
                    stateBuilder.States.Add(state);
                    break;
                case ILongParameterBuilder longBuilder:
                    longBuilder.States.Add(state);
                    break;
                default:
                    ThrowParameterTypeOutOfRangeException();
                    break;
            }

            return builder;
        }

        public static IDeviceParameterBuilder SortStates(this IDeviceParameterBuilder builder)
        {
            switch (builder)
            {
                case IStateParameterBuilder stateBuilder:
                    SortStates(stateBuilder.States);
                    break;
                case ILongParameterBuilder longBuilder:
                    SortStates(longBuilder.States);
                    break;
                default:
                    ThrowParameterTypeOutOfRangeException();
                    break;
            }

            return builder;
        }

        private static void SortStates(List<DeviceState> states)
        {
            // A null list is skipped. The comparison orders by Value ascending, so values 3, 1, 2
            // become 1, 2, 3. List.Sort is not stable, so states with equal values may come out in
            // any order.
            states?.Sort((deviceState1, deviceState2) =>
                deviceState1.Value > deviceState2.Value ? 1 :
                deviceState1.Value < deviceState2.Value ? -1 : 0);
        }

        /// <summary>
        /// Sits in a helper so every switch reports the same message. The `break` after each call
        /// is still required, because the compiler does not know the method always throws.
        /// </summary>
        private static void ThrowParameterTypeOutOfRangeException()
        {
            throw new ArgumentException("Builder should be type of IStateParameter or ILongParameter.");
        }
    }
}
