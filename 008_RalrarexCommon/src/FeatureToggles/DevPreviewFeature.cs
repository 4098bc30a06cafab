/*
 * Switch for preview features, read on or off from the configuration.
 */
using FeatureToggle;

namespace Ralrarex.Common.FeatureToggles
{
    public class DevPreviewFeature : SimpleFeatureToggle
    {
    }
}
