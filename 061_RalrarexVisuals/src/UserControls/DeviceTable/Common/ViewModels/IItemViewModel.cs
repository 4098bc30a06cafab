/*
 * Base contract for table item view models: a name, a Type, an optional context menu, and property
 * change notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels
{
    public interface IItemViewModel : INotifyPropertyChanged
    {
        string Name { get; }
        Type Type { get; }
        IEnumerable<ContextMenuItemViewModel>? ContextMenu { get; }
    }
}
