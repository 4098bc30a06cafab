using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking
{
    /// <summary>
    /// Tracks parameters the user changed but has not yet written to the device.
    /// </summary>
    public interface IChangeTracker
    {      
        /// <summary>
        ///     Collection of all parameters that have been changed by the user.
        /// </summary>
        ObservableCollection<ItemContext> ChangedParameters { get; set; }

        /// <summary>
        /// Async because adding may need the editor's current value.
        /// </summary>
        Task Add(ItemContext name, ValueViewModel valueEditor);

        Task Remove(ItemContext name);

        /// <summary>
        /// Empties ChangedParameters.
        /// </summary>
        Task Reset();
    }
}
