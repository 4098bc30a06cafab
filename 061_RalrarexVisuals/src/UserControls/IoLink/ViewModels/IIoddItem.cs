/*
 * The base IODD item contract on top of ITabItem, exposing a name, a Type and context menu
 * entries.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public interface IIoddItem : ITabItem
    {
        string Name { get; }
        Type Type { get; }
        IEnumerable<ContextMenuItemViewModel> ContextMenu { get; }
    }
}
