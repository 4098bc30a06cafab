/*
 * Code-behind for the tab bar that picks up its TabBarViewModel from DataContext on the first
 * load.
 */
using System.Windows;
using System.Windows.Controls;
using Ralrarex.Visuals.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class TabBarView : UserControl, IAnimationMixin
    {
        private TabBarViewModel _vm;

        public TabBarView()
        {
            // The handler is attached before InitializeComponent, so it is already in place for
            // the first Loaded event.
            this.Loaded += OnLoaded;
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The handler detaches itself, so only the first load sets _vm, which is null if the
            // DataContext is of another type.
            this.Loaded -= OnLoaded;

            _vm = this.DataContext as TabBarViewModel;
        }
    }
}
