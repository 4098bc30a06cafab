// Stands in for the FeatureToggle package's IFeatureToggle (not served by any registry here).
namespace FeatureToggle
{
    /// <summary>
    /// A feature switch: tells whether its feature is on.
    /// </summary>
    public interface IFeatureToggle
    {
        bool FeatureEnabled { get; }
    }
}
