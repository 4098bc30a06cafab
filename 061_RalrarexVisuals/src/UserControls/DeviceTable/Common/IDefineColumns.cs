using System.Collections.ObjectModel;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    /// <summary>
    /// Implementers expose a live collection so views react when columns are added or removed.
    /// </summary>
    public interface IDefineColumns
    {
        /// <summary>
        /// The columns to display.
        /// </summary>
        ObservableCollection<Column> Columns { get; }
    }
}
