/*
 * An identifiable item that can pin itself through Pin.
 */
using Ralrarex.Common.Devices;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public interface IPinnable : IIdentity
    {
        void Pin();
    }
}
