using FeatureToggle;

namespace Ralrarex.Plugins.AddOns.Connectivity.FeatureToggles;

/// <summary>
/// Feature toggle granting access to the internal Flex pages
/// </summary>
public class InternalFlexPagesFeature : SimpleFeatureToggle
{
    /// <summary>
    /// Empty body; the on/off state is resolved by the SimpleFeatureToggle base class.
    /// </summary>
    public InternalFlexPagesFeature()
    {
    }
}
