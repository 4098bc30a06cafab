/*
 * A titled, collapsible group with dynamic visibility, an optionally animated collapse, and
 * content of a declared type that is exposed untyped through GenericContent.
 */
using System;
using System.ComponentModel;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public interface IGroupViewModel : INotifyPropertyChanged,
                                       IHaveDynamicVisibility
    {
        Type ContentType { get; }
        object? GenericContent { get; }
        string Title { get; }
        bool IsCollapsed { get; set; }
        bool IsCollapseAnimated { get; set; }
        void Clear();
    }
}
