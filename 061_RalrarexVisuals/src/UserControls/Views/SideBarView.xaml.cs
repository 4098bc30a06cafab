/*
 * Code-behind for a collapsible side bar. It exposes sizing and styling values as dependency
 * properties for XAML, and it animates its own width when the view model reports a collapse
 * change. On the first Loaded event it reads DataContext as a SideBarViewModel, subscribes to its
 * PropertyChanged and starts listening for size changes. An IsCollapsed change then calls
 * UpdateCollapsedState, which animates from the current rendered width to CollapsedWidth or
 * MinExpandedWidth. Every size change is passed on to hosts through WidthChanged.
 */
using Ralrarex.Visuals.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class SideBarView : UserControl, IAnimationMixin
    {
        #region Xaml properties
        /// <summary>
        /// Maximum expanded width property
        /// </summary>
        public static readonly DependencyProperty MaxExpandedWidthProperty = DependencyProperty.Register(
            nameof(MaxExpandedWidth), typeof(double), typeof(SideBarView), new PropertyMetadata(double.PositiveInfinity));
        /// <summary>
        /// Collapsed width property
        /// </summary>
        public static DependencyProperty CollapsedWidthProperty =
            DependencyProperty.Register(nameof(CollapsedWidth), typeof(double), typeof(SideBarView), new UIPropertyMetadata(36.0));

        /// <summary>
        /// Minimum expanded width property
        /// </summary>
        public static DependencyProperty MinExpandedWidthProperty =
            DependencyProperty.Register(nameof(MinExpandedWidth), typeof(double), typeof(SideBarView), new UIPropertyMetadata(130.0));
        /// <summary>
        /// Header height property
        /// </summary>
        public static DependencyProperty HeaderHeightProperty =
            DependencyProperty.Register(nameof(HeaderHeight), typeof(double), typeof(SideBarView), new UIPropertyMetadata(36.0));
        /// <summary>
        /// Hide sidebar on single item property
        /// </summary>
        public static DependencyProperty HideOnSingleItemProperty =
            DependencyProperty.Register(nameof(HideOnSingleItem), typeof(bool), typeof(SideBarView), new UIPropertyMetadata(false));
        /// <summary>
        /// Hide sidebar on empty property
        /// </summary>
        public static DependencyProperty HideOnEmptyProperty =
           DependencyProperty.Register(nameof(HideOnEmpty), typeof(bool), typeof(SideBarView), new UIPropertyMetadata(false));
        /// <summary>
        /// Icon margins property
        /// </summary>
        public static DependencyProperty IconMarginsProperty =
           DependencyProperty.Register(nameof(IconMargins), typeof(double), typeof(SideBarView), new UIPropertyMetadata(2.0));
        /// <summary>
        /// Active item background property
        /// </summary>
        public static DependencyProperty ActiveItemBackgroundProperty =
           DependencyProperty.Register(nameof(ActiveItemBackground), typeof(Brush), typeof(SideBarView), new UIPropertyMetadata(Brushes.Black));
        /// <summary>
        /// Active item foreground property
        /// </summary>
        public static DependencyProperty ActiveItemForegroundProperty =
           DependencyProperty.Register(nameof(ActiveItemForeground), typeof(Brush), typeof(SideBarView), new UIPropertyMetadata(Brushes.White));
        /// <summary>
        /// Title foreground property
        /// </summary>
        public static DependencyProperty TitleForegroundProperty =
           DependencyProperty.Register(nameof(TitleForeground), typeof(Brush), typeof(SideBarView), new UIPropertyMetadata(Brushes.Black));
        /// <summary>
        /// Hover item color
        /// </summary>
        public static DependencyProperty HoverBrushProperty =
           DependencyProperty.Register(nameof(HoverBrush), typeof(Brush), typeof(SideBarView), new UIPropertyMetadata(Brushes.Gray));
        /// <summary>
        /// Items vertical distance
        /// </summary>
        public static DependencyProperty ItemsDistanceProperty =
          DependencyProperty.Register(nameof(ItemsDistance), typeof(double), typeof(SideBarView), new UIPropertyMetadata(0.0));

        #endregion
        /// <summary>
        /// Signature for WidthChanged. The argument is the control's ActualWidth at the moment the
        /// size changed.
        /// </summary>
        public delegate void WidthChangedEventHandler(double width);
        public event WidthChangedEventHandler WidthChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        public SideBarView()
        {
            // OnLoaded unhooks itself on its first run, so the view-model and size subscriptions
            // are made only once even if the control is loaded again.
            Loaded += OnLoaded;

            InitializeComponent();
        }

        /// <summary>
        /// Width of sidebar when collapsed
        /// </summary>
        public double CollapsedWidth
        {
            // Target width for collapsing, registered with a default of 36.
            get => (double)GetValue(CollapsedWidthProperty);
            set => SetValue(CollapsedWidthProperty, value);
        }

        /// <summary>
        /// Minimum width of sidebar when expanded
        /// </summary>
        public double MinExpandedWidth
        {
            // Expanding animates to exactly this value (default 130), so it acts as the expanded
            // target width and not only as a lower bound.
            get => (double)GetValue(MinExpandedWidthProperty);
            set => SetValue(MinExpandedWidthProperty, value);
        }

        /// <summary>
        /// Maximum width of sidebar when expanded
        /// </summary>
        public double MaxExpandedWidth
        {
            // Defaults to positive infinity, which means no upper bound.
            get => (double)GetValue(MaxExpandedWidthProperty);
            set => SetValue(MaxExpandedWidthProperty, value);
        }

        /// <summary>
        /// Height of header
        /// </summary>
        public double HeaderHeight
        {
            get => (double)GetValue(HeaderHeightProperty);
            set => SetValue(HeaderHeightProperty, value);
        }

        /// <summary>
        /// Don't show sidebar if there is only one item
        /// </summary>
        public bool HideOnSingleItem
        {
            get => (bool)GetValue(HideOnSingleItemProperty);
            set => SetValue(HideOnSingleItemProperty, value);
        }

        /// <summary>
        /// Don't show sidebar if there are no items
        /// </summary>
        public bool HideOnEmpty
        {
            get => (bool)GetValue(HideOnEmptyProperty);
            set => SetValue(HideOnEmptyProperty, value);
        }

        /// <summary>
        /// Icon margins
        /// </summary>
        public double IconMargins
        {
            get => (double)GetValue(IconMarginsProperty);
            set => SetValue(IconMarginsProperty, value);
        }

        /// <summary>
        /// Brush of background of selected item
        /// </summary>
        public Brush ActiveItemBackground
        {
            get => (Brush)GetValue(ActiveItemBackgroundProperty);
            set => SetValue(ActiveItemBackgroundProperty, value);
        }
        /// <summary>
        /// Brush of foreground of selected item
        /// </summary>
        public Brush ActiveItemForeground
        {
            get => (Brush)GetValue(ActiveItemForegroundProperty);
            set => SetValue(ActiveItemForegroundProperty, value);
        }

        /// <summary>
        /// Brush of title
        /// </summary>
        public Brush TitleForeground
        {
            get => (Brush)GetValue(TitleForegroundProperty);
            set => SetValue(TitleForegroundProperty, value);
        }

        /// <summary>
        /// Brush for a hovered item, registered with a gray default.
        /// </summary>
        public Brush HoverBrush
        {
            get => (Brush)GetValue(HoverBrushProperty);
            set => SetValue(HoverBrushProperty, value);
        }

        /// <summary>
        /// Vertical distance between items, registered with a default of 0.
        /// </summary>
        public double ItemsDistance
        {
            get => (double)GetValue(ItemsDistanceProperty);
            set => SetValue(ItemsDistanceProperty, value);
        }

        #region Events
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unhooked first because WPF can raise Loaded again when the control re-enters the
            // visual tree. Without this, each later load would add duplicate SizeChanged and
            // PropertyChanged handlers.
            Loaded -= OnLoaded;

            // Hooked only once loading is done, so size changes from layout before Loaded are not
            // reported through WidthChanged.
            SizeChanged += OnSizeChanged;

            // DataContext is read only here. If it is null or not a SideBarViewModel, collapse
            // changes are never handled, and a DataContext assigned later is not picked up.
            _vm = (DataContext as SideBarViewModel);
            if (_vm != null)
            {
                _vm.PropertyChanged += Vm_PropertyChanged;
            }
        }

        /// <summary>
        /// Picks the animation target from the flag: true shrinks the bar to CollapsedWidth and
        /// false grows it to MinExpandedWidth. With the defaults, a bar at 130 collapses from 130
        /// to 36 and expands back from 36 to 130.
        /// </summary>
        private void UpdateCollapsedState(bool isCollapsing)
        {
            if (isCollapsing)
            {
                // -1 means nothing has been saved yet, so only the first collapse stores Width.
                // Width is NaN when it is left unset in XAML, so the stored value can be NaN.
                if (_w0 == -1)
                    _w0 = Width;

                // Starts from ActualWidth, the rendered width, which is a real number even when
                // Width is unset.
                this.AnimateWidth(ActualWidth, CollapsedWidth, 0.1);
            }
            else
            {
                // The same first-time capture for the expand direction, kept separately in _w1.
                if (_w1 == -1)
                    _w1 = Width;

                // Expands to MinExpandedWidth, not MaxExpandedWidth, again starting from the
                // current rendered width.
                this.AnimateWidth(ActualWidth, MinExpandedWidth, 0.1);
            }
        }

        #endregion Events
        #region properties
        /// <summary>
        /// Width saved by the first collapse; -1 means nothing has been saved yet.
        /// </summary>
        private double _w0 = -1;
        /// <summary>
        /// Width saved by the first expand; -1 means nothing has been saved yet.
        /// </summary>
        private double _w1 = -1;
        /// <summary>
        /// View model found at load time. It is null if DataContext was not a SideBarViewModel.
        /// </summary>
        private SideBarViewModel _vm;
        #endregion

        /// <summary>
        /// This handler is attached only when _vm is non-null, so _vm can be dereferenced here
        /// without a check.
        /// </summary>
        private void Vm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // nameof(_vm.IsCollapsed) gives "IsCollapsed", which is compared with the raised
            // property name. Changes to any other property are ignored.
            if (args.PropertyName == nameof(_vm.IsCollapsed))
            {
                UpdateCollapsedState(_vm.IsCollapsed);
            }
        }

        /// <summary>
        /// Runs on every size change once OnLoaded has hooked it, including changes that affect
        /// only the height.
        /// </summary>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The null check skips raising the event when nobody has subscribed. The value
            // reported is ActualWidth, not the requested Width.
            if(WidthChanged != null)
                WidthChanged(ActualWidth);
        }
    }
}
