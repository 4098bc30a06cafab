using System.Linq;
using Autofac.Builder;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Common.Utils.Associate
{
    public static class AssociatedConditionRegistrationExtensions
    {
        /// <summary>
        /// Gives each activated instance a condition that holds while all the given conditions hold.
        /// </summary>
        public static IRegistrationBuilder<TLimit, TActivatorData, TStyle> WithAssociatedConditions<TLimit, TActivatorData, TStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TStyle> registration, params IAssociatedCondition[] conditions)
        {
            var condition = new AllConditions(conditions);
            return registration.OnActivated(e => ((IHaveAssociatedCondition)e.Instance).AssociatedCondition = condition);
        }

        private class AllConditions : IAssociatedCondition
        {
            private readonly IAssociatedCondition[] _conditions;

            public AllConditions(IAssociatedCondition[] conditions)
            {
                _conditions = conditions;
            }

            public bool Evaluate(IItemModelContainer item, object parentViewModel) =>
                _conditions.All(c => c.Evaluate(item, parentViewModel));
        }
    }
}
