/*
 * Marks an item view model whose visibility can change at runtime and which carries a settable,
 * nullable condition handler.
 */
using System.ComponentModel;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels
{
    public interface IConditionalItemViewModel : IItemViewModel, INotifyPropertyChanged,
                                                 IHaveDynamicVisibility
    {
        IConditionHandler? ConditionHandler { get; set; }
    }
}
