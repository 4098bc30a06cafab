/*
 * Provides fluent helpers for device-group containers. Two helpers set a container's visibility
 * condition and return the same container, so setup calls can be chained. A third helper adds one
 * text-and-textbox component for each numeric parameter in an inclusive index range.
 */
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Visuals.Utils
{
    public static class DeviceGroupComponentsContainerViewModelBaseExtensions
    {
        /// <summary>
        /// This replaces any condition already set, and it returns the container typed as T so a
        /// chain keeps the concrete type.
        /// </summary>
        public static T WithVisibilityCondition<T>(this T container, IVisibilityCondition visibilityCondition) where T : DeviceGroupComponentsContainerViewModelBase
        {
            container.VisibilityCondition = visibilityCondition;
            return container;
        }

        /// <summary>
        /// All given conditions are wrapped in one combined condition that applies the operator,
        /// replacing any earlier condition.
        /// </summary>
        public static T WithCombinedVisibilityCondition<T>(this T container, CombinedVisibilityCondition.Operator @operator, params IVisibilityCondition[] visibilityConditions) where T : DeviceGroupComponentsContainerViewModelBase
        {
            container.VisibilityCondition = new CombinedVisibilityCondition(@operator, visibilityConditions);
            return container;
        }

        /// <summary>
        /// Both indices are inclusive, so 3 and 5 give parameters 3, 4 and 5. If lastIndex is
        /// firstIndex minus one, the result is empty. A smaller lastIndex makes Enumerable.Range
        /// throw. ToArray runs the query at once, so the components are added during this call.
        /// </summary>
        public static DeviceGroupTextAndTextBoxViewModel[] AddTextBoxesForNumericParameters(this DeviceGroupComponentsContainerViewModelBase container, ParameterCollection parameterCollection,
            int firstIndex, int lastIndex)
        {
            return Enumerable.Range(firstIndex, lastIndex - firstIndex + 1)
                .Select(i => container.AddComponent(new DeviceGroupTextAndTextBoxViewModel(parameterCollection.GetParameter<INumericParameter>(i))))
                .ToArray();
        }
    }
}
