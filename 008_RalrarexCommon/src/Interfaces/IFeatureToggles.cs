/*
 * Answers whether a feature, identified by its IFeatureToggle type, is enabled.
 */
using FeatureToggle;

namespace Ralrarex.Common.Interfaces
{
    public interface IFeatureToggles
    {
        bool IsFeatureEnabled<T>()
            where T : IFeatureToggle;
    }
}
