/*
 * A simple feature toggle with no members; its type alone identifies the switch.
 */
using FeatureToggle;

namespace Ralrarex.Plugins.AddOns.Connectivity.FeatureToggles
{
	public class IoddFeature : SimpleFeatureToggle
	{ }
}
