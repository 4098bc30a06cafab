/*
 * Event data for a tab selection change, carrying the newly selected tab, the previously selected
 * one and, optionally, the parent tab that owns them.
 */
using System;

using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs( ITabItem selectedTabItem, ITabItem parentTabItem, ITabItem previousTabItem )
        {
            SelectedTabItem = selectedTabItem;
            ParentTabItem = parentTabItem;
            PreviousTabItem = previousTabItem;
        }

        /// <summary>
        /// With this overload ParentTabItem stays null.
        /// </summary>
        public SelectedTabChangedEventArgs( ITabItem selectedTabItem, ITabItem previousTabItem )
        {
            SelectedTabItem = selectedTabItem;
            PreviousTabItem = previousTabItem;
        }

        public ITabItem SelectedTabItem { get; }

        public ITabItem ParentTabItem { get; }

        public ITabItem PreviousTabItem { get; }
    }
}
