/*
 * Supplies the long-specific steps of the numeric builder. It creates a LongParameter and derives
 * a default number format from Factor. After the shared numeric properties are copied, it adds an
 * optional custom scaling, the named states and a default state. States and DefaultState reach the
 * parameter only when it implements IHaveDeviceStates; otherwise they are dropped without error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    /// <summary>
    /// Builds a LongParameter bound to Id and SubIndex, wrapped into TBuilderOf, with scaling,
    /// unit, limits, offset and named states.
    /// </summary>
    public class LongParameterBuilder<TBuilderOf> : NumericParameterBuilder<TBuilderOf>, ILongParameterBuilder
        where TBuilderOf : IDeviceParameter
    {
        #region Properties

        /// <summary>
        /// Starts empty, so a builder that is given no states adds none.
        /// </summary>
        public List<DeviceState> States { get; set; } = new List<DeviceState>();

        /// <summary>
        /// Passed on as it is, even when null or not one of States.
        /// </summary>
        public DeviceState DefaultState { get; set; }

        public IDeviceParameterScaling<long, double> CustomScaling { get; set; }

        #endregion

        #region Methods

        protected override IDeviceParameter CreateBaseParameter()
        {
            return UpdateIntervalMs > 0 ? new LongParameter(Id, SubIndex, UpdateIntervalMs) : new LongParameter(Id, SubIndex);
        }

        /// <summary>
        /// A factor of 1 or more shows as Integer; below 1 the number of decimals is the negated
        /// order of magnitude, e.g. 0.001 gives three decimals.
        /// </summary>
        protected override NumberFormat GetDefaultNumberFormat()
        {
            // For example, a Factor of 10 formats as Integer.
            if (Factor >= 1.0)
            {
                return NumberFormat.Integer;
            }

            // Results outside 1 to 6 throw, so a factor finer than six decimals has no default
            // format. Setting NumberFormat explicitly means this method is never called, because
            // the getter only falls back to it when no format was set.
            switch (-Factor.GetOrderOfMagnitude())
            {
                case 1:
                    return NumberFormat.OneDecimal;
                case 2:
                    return NumberFormat.TwoDecimal;
                case 3:
                    return NumberFormat.ThreeDecimal;
                case 4:
                    return NumberFormat.FourDecimal;
                case 5:
                    return NumberFormat.FiveDecimal;
                case 6:
                    return NumberFormat.SixDecimal;
                default:
                    throw new ArgumentOutOfRangeException(nameof(Factor), $"No number format for the factor {Factor}");
            }
        }

        protected override void AssignPropertiesToBuiltParameter()
        {
            base.AssignPropertiesToBuiltParameter();
            // A null CustomScaling, or a parameter without IHaveCustomScaling<long, double>, keeps
            // the default scaling.
            if (CustomScaling != null && _builtParameter is IHaveCustomScaling<long, double> withCustomScaling)
            {
                withCustomScaling.OverrideDefaultScaling(CustomScaling);
            }

            // Returning here skips both the states and the default state, so a non-state parameter
            // ignores them.
            if (!(_builtParameter is IHaveDeviceStates withStates))
            {
                return;
            }

            // States with a SortingIndex come first in that order; the others keep their order.
            IEnumerable<DeviceState> states = States.Any(state => state.SortingIndex != null)
                ? States.OrderBy(state => state.SortingIndex ?? ushort.MaxValue)
                : States;
            // Each state goes to AddState once, in the order chosen above.
            foreach (var state in states)
            {
                withStates.AddState(state);
            }

            // Set only after every state has been added.
            withStates.DefaultDeviceState = DefaultState;
        }

        #endregion
    }
}
