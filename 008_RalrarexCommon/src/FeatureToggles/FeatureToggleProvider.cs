using FeatureToggle;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Common.FeatureToggles
{
    /// <summary>
    /// Answers whether a feature is switched on by asking a new instance of its toggle class, which
    /// reads its state from the configuration.
    /// </summary>
    public class FeatureToggleProvider : IFeatureToggles
    {
        public bool IsFeatureEnabled<T>()
            where T : IFeatureToggle
        {
            return Activator.CreateInstance<T>().FeatureEnabled;
        }
    }
}
