/*
 * Shows one child of this grid at a time, picked by matching a child's Tag text to the view
 * model's CurrentItemName. On the first Loaded event it subscribes to the view model's property
 * changes, records the grid's direct visual children, and runs the first selection. Each later
 * change to CurrentItemName repeats the match, and setting CurrentItem collapses every other
 * child. The ViewModel must be set before Loaded, or nothing is wired.
 */
using Ralrarex.Visuals.UserControls.ViewModels;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Ralrarex.Visuals.UserControls.Views
{
    /// <summary>
    ///     Interaction logic for ContentSelectorView.xaml
    /// </summary>
    public partial class ContentSelectorView : Grid
    {
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel", typeof(ContentSelectorViewModel), typeof(ContentSelectorView));

        private FrameworkElement _currentItem;

        private List<FrameworkElement> Items { get; } = new List<FrameworkElement>();

        public ContentSelectorView()
        {
            Loaded += ContentSelectorView_Loaded;

            InitializeComponent();
        }

        public ContentSelectorViewModel ViewModel
        {
            get => (ContentSelectorViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        public FrameworkElement CurrentItem
        {
            get => _currentItem;
            private set
            {
                _currentItem = value;

                foreach (FrameworkElement element in Items)
                {
                    UIElement item = element;
                    // With a null CurrentItem no element matches, so all recorded children are
                    // collapsed.
                    item.Visibility = ReferenceEquals(item, CurrentItem) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        private void ContentSelectorView_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching makes this setup run only on the first Loaded, so a null ViewModel then is
            // never retried.
            Loaded -= ContentSelectorView_Loaded;

            if (ViewModel is not null)
            {
                // Removing the handler before adding it keeps a single subscription.
                ViewModel.PropertyChanged -= Vm_PropertyChanged;
                ViewModel.PropertyChanged += Vm_PropertyChanged;

                Items.Clear();
                // Only children present at load time are recorded; children added later are never
                // shown or hidden here.
                int childrenCount = VisualTreeHelper.GetChildrenCount(this);
                for (int i = 0; i < childrenCount; i++)
                {
                    FrameworkElement item = VisualTreeHelper.GetChild(this, i) as FrameworkElement;
                    if (item is not null)
                    {
                        Items.Add(item);
                    }
                }

                SelectCurrentItem();
            }
        }

        private void SelectCurrentItem()
        {
            if (ViewModel is null)
            {
                return;
            }

            foreach (FrameworkElement item in Items)
            {
                // The first child in visual order wins, so with two children tagged "A" only the
                // earlier one is shown.
                if (item.Tag is not null && item.Tag.ToString() == ViewModel.CurrentItemName)
                {
                    CurrentItem = item;
                    return;
                }
            }

            CurrentItem = null;
        }

        private void Vm_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(ContentSelectorViewModel.CurrentItemName))
            {
                SelectCurrentItem();
            }
        }
    }
}
