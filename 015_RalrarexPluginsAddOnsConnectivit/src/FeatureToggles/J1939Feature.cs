using FeatureToggle;

namespace Ralrarex.Plugins.AddOns.Connectivity.FeatureToggles;

/// <summary>
/// Feature toggle granting access to J1939 functionality
/// </summary>
public class J1939Feature : SimpleFeatureToggle
{
    /// <summary>
    /// Empty body; the on/off state is resolved by the SimpleFeatureToggle base class.
    /// </summary>
    public J1939Feature()
    {
    }
}
