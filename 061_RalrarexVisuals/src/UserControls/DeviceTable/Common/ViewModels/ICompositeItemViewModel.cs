using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels
{
    public interface ICompositeItemViewModel : IItemViewModel, INotifyPropertyChanged,
                                               IExpandable,
                                               IHaveSelectedItem
    {
        /// <summary>
        /// Children includes hidden items; VisibleChildren is the filtered view.
        /// </summary>
        ReadOnlyObservableCollection<IItemViewModel> Children { get; }

        /// <summary>
        ///     Child-items that are not hidden.
        /// </summary>
        ReadOnlyObservableCollection<IItemViewModel> VisibleChildren { get; }

        /// <summary>
        /// Parent in the tree below the <see cref="IRootItemViewModel"/>.
        /// </summary>
        IItemViewModel Parent { get; }
    }
}
