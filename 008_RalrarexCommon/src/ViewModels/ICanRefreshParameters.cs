/*
 * Contract for objects that reload their parameters when this is called.
 */
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.ViewModels
{
    public interface ICanRefreshParameters
    {
        void ReloadParameters();
    }
}
