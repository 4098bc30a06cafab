/*
 * Declares a simple on/off feature toggle for manual connections.
 */
using FeatureToggle;

namespace Ralrarex.Plugins.AddOns.Connectivity.FeatureToggles
{
    public class ManualConnectionFeature : SimpleFeatureToggle
    {
    }
}
