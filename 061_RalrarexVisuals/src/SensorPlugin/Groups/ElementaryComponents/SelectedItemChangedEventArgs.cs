/*
 * Event data for a selection change, holding the state item that became selected; it is set once
 * in the constructor.
 */
using System;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(IStateItem selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public IStateItem SelectedItem { get; }
    }
}
