/*
 * Code-behind for a XAML view that only loads its markup when constructed.
 */
using Caliburn.Micro;
using System.Windows;

namespace Ralrarex.Visuals.UserControls.IoLink.Views
{
    public partial class EventsView
    {
        public EventsView()
        {
            InitializeComponent();
        }
    }
}
