namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Types that implement this interface have a compatibility id that can be used to determine compatibility of sensor signals and sensor hardware.
    /// </summary>
    public interface IHaveCompatibilityId
    {
        /// <summary>
        /// Gets the compatibility id.
        /// </summary>
        string CompatibilityId { get; }
    }
}
