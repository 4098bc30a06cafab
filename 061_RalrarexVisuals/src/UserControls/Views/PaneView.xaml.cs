/*
 * Code-behind for a side pane whose width is animated and whose state follows an IPaneViewModel.
 * Dependency properties hold the pane's widths, header settings, expand direction and whether it
 * hides when empty. When the first DataContext arrives, the view keeps it as the model and listens
 * to its PropertyChanged. An IsCollapsed change animates the width between ExpandedWidth and
 * CollapsedWidth, and a HasContent change toggles Visibility. Loaded and Unloaded add and remove
 * that listener, so a pane that is out of the visual tree stops reacting.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Ralrarex.Visuals.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class PaneView : UserControl, IAnimationMixin
    {
        /// <summary>
        /// Defaults to Right; this and the defaults below apply wherever XAML leaves the property
        /// unset.
        /// </summary>
        public static readonly DependencyProperty ExpandDirectionProperty =
            DependencyProperty.Register(nameof(ExpandDirection), typeof(ExpandDirection), typeof(PaneView), new(ExpandDirection.Right));

        public static readonly DependencyProperty CanCollapseProperty =
            DependencyProperty.Register(nameof(CanCollapse), typeof(bool), typeof(PaneView), new(true));

        /// <summary>
        /// The defaults of 50 here and 300 for ExpandedWidth are the two end points that
        /// UpdateCollapsedState animates between.
        /// </summary>
        public static readonly DependencyProperty CollapsedWidthProperty =
            DependencyProperty.Register(nameof(CollapsedWidth), typeof(double), typeof(PaneView), new(50.0));

        public static readonly DependencyProperty ExpandedWidthProperty =
            DependencyProperty.Register(nameof(ExpandedWidth), typeof(double), typeof(PaneView), new(300.0));

        public static readonly DependencyProperty HasHeaderProperty =
            DependencyProperty.Register(nameof(HasHeader), typeof(bool), typeof(PaneView), new(true));

        public static readonly DependencyProperty HeaderBrushProperty =
            DependencyProperty.Register(nameof(HeaderBrush), typeof(Brush), typeof(PaneView), new(Brushes.White));

        /// <summary>
        /// Defaults to true, so a pane whose model reports no content is collapsed unless XAML sets
        /// this to false.
        /// </summary>
        public static readonly DependencyProperty IsHiddenIfEmptyProperty =
            DependencyProperty.Register(nameof(IsHiddenIfEmpty), typeof(bool), typeof(PaneView), new(true));

        /// <summary>
        /// Set only from the first DataContext; it is null when that DataContext is not an
        /// IPaneViewModel, and then every handler below does nothing.
        /// </summary>
        private IPaneViewModel _vm;

        public PaneView()
        {
            InitializeComponent();

            // In the designer no handlers are attached, so the control renders without a view
            // model and runs no animation.
            if (!Execute.InDesignMode)
            {
                this.DataContextChanged += PaneView_DataContextChanged;
                this.Loaded += PaneView_Loaded;
                this.Unloaded += PaneView_Unloaded;
            }
        }

        /// <summary>
        /// Header height defaults to 36.
        /// </summary>
        public static DependencyProperty HeaderHeightProperty = DependencyProperty.Register("HeaderHeight", typeof(double), typeof(PaneView), new UIPropertyMetadata(36.0));

        public ExpandDirection ExpandDirection
        {
            get => (ExpandDirection)GetValue(ExpandDirectionProperty);
            set => SetValue(ExpandDirectionProperty, value);
        }

        public bool CanCollapse
        {
            get => (bool)GetValue(CanCollapseProperty);
            set => SetValue(CanCollapseProperty, value);
        }

        public double CollapsedWidth
        {
            get => (double)GetValue(CollapsedWidthProperty);
            set => SetValue(CollapsedWidthProperty, value);
        }

        public double ExpandedWidth
        {
            get => (double)GetValue(ExpandedWidthProperty);
            set => SetValue(ExpandedWidthProperty, value);
        }

        public bool HasHeader
        {
            get => (bool)GetValue(HasHeaderProperty);
            set => SetValue(HasHeaderProperty, value);
        }

        public Brush HeaderBrush
        {
            get => (Brush)GetValue(HeaderBrushProperty);
            set => SetValue(HeaderBrushProperty, value);
        }

        public bool IsHiddenIfEmpty
        {
            get => (bool)GetValue(IsHiddenIfEmptyProperty);
            set => SetValue(IsHiddenIfEmptyProperty, value);
        }

        public double HeaderHeight
        {
            get => (double)GetValue(HeaderHeightProperty);
            set => SetValue(HeaderHeightProperty, value);
        }

        private void PaneView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The handler removes itself, so only the first DataContext change is handled; a later
            // DataContext leaves _vm and its subscription on the first model.
            this.DataContextChanged -= PaneView_DataContextChanged;
            _vm = this.DataContext as IPaneViewModel;

            if (_vm != null)
            {
                // Removing the handler before adding it keeps exactly one subscription, even if
                // Loaded already attached it.
                _vm.PropertyChanged -= Vm_PropertyChanged;
                _vm.PropertyChanged += Vm_PropertyChanged;
                // Applies the model's current state at once: with the default widths, an already
                // collapsed model animates from 300 to 50.
                UpdateCollapsedState(_vm.IsCollapsed);
                UpdateVisual();
            }
        }

        private void PaneView_Loaded(object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                // Re-attaches after an Unloaded, such as when the pane returns to the tree;
                // removing first avoids a second subscription alongside the one from
                // DataContextChanged.
                _vm.PropertyChanged -= Vm_PropertyChanged;
                _vm.PropertyChanged += Vm_PropertyChanged;
            }
        }

        private void PaneView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_vm != null)
            {
                // Without this, the model would keep calling back into a view that is no longer
                // shown.
                _vm.PropertyChanged -= Vm_PropertyChanged;
            }
        }

        private void Vm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Only these two property names matter; all others are ignored.
            switch (args.PropertyName)
            {
                case nameof(IPaneViewModel.IsCollapsed):
                    UpdateCollapsedState(_vm.IsCollapsed);
                    break;
                case nameof(IPaneViewModel.HasContent):
                    UpdateVisual();
                    break;
            }
        }

        private void UpdateVisual()
        {
            // The pane hides only when all three conditions hold; with no model it stays visible
            // whatever IsHiddenIfEmpty is set to.
            if (IsHiddenIfEmpty && _vm != null && !_vm.HasContent)
            {
                Visibility = Visibility.Collapsed;
            }
            else
            {
                Visibility = Visibility.Visible;
            }
        }

        private void UpdateCollapsedState(bool isCollapsing)
        {
            // The start value passed in is the opposite end width, not the current width, so each
            // change runs the full span, for example 300 to 50.
            if (isCollapsing)
            {
                this.AnimateWidth(this.ExpandedWidth, this.CollapsedWidth);
            }
            else
            {
                this.AnimateWidth(this.CollapsedWidth, this.ExpandedWidth);
            }
        }
    }
}
