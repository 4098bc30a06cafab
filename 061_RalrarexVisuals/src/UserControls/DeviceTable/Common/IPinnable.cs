using Ralrarex.Common.Devices;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    /// <summary>
    ///     Item that can be added as favourite.
    /// </summary>
    public interface IPinnable : IIdentity
    {
        /// <summary>
        /// Adds this item to favourites, identified through IIdentity.
        /// </summary>
        void Pin();
    }
}
