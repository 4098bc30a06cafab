/*
 * Fluent extensions for component containers. Two of them set the container's visibility condition
 * and return the same container typed as T, so calls can be chained. The third adds one
 * text-and-text-box component for each numeric parameter in an inclusive index range.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using System.Linq;

namespace Ralrarex.Visuals.Utils
{
    public static class DeviceGroupComponentsContainerBaseViewModelExtensions
    {
        /// <summary>
        /// Assigns the VisibilityCondition in fluent Api manner
        /// </summary>
        public static T WithVisibilityCondition<T>(this T container, IVisibilityCondition visibilityCondition) where T : DeviceGroupComponentsContainerBaseViewModel
        {
            container.VisibilityCondition = visibilityCondition;

            return container;
        }

        /// <summary>
        /// Assigns a <see cref="CombinedVisibilityCondition"/> to its <see cref="DeviceGroupComponentsContainerBaseViewModel.VisibilityCondition"/> in fluent Api manner
        /// </summary>
        public static T WithCombinedVisibilityCondition<T>(this T container, CombinedVisibilityCondition.Operator @operator, params IVisibilityCondition[] visibilityConditions) where T : DeviceGroupComponentsContainerBaseViewModel
        {
            // Replaces any condition set earlier, so only the last With call on a container takes
            // effect.
            container.VisibilityCondition = new CombinedVisibilityCondition(@operator, visibilityConditions);

            return container;
        }

        public static DeviceGroupTextAndTextBoxViewModel[] AddTextBoxesForNumericParameters(this DeviceGroupComponentsContainerBaseViewModel container, ParameterCollection parameterCollection, int firstIndex, int lastIndex)
        {
            // The range includes both ends: firstIndex 3 and lastIndex 5 give a count of 3, so
            // indices 3, 4 and 5. lastIndex equal to firstIndex - 1 adds nothing, and a smaller
            // lastIndex makes the count negative, so Enumerable.Range throws. ToArray forces the
            // lazy Select to run, so the components are added right away.
            return Enumerable.Range(firstIndex, lastIndex - firstIndex + 1)
                .Select(i =>
                    container.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
                        parameterCollection.GetParameter<INumericParameter>(i)))
                ).ToArray();
        }
    }
}
