/*
 * Feature toggle with no members of its own, relying wholly on SimpleFeatureToggle.
 */
using FeatureToggle;

namespace Ralrarex.Plugins.Sensors.HOGxxx
{
    public class HogComPortConnectFeature : SimpleFeatureToggle
    {
    }
}
