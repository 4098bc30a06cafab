/*
 * Extends Button with hover and pressed brushes and opacities, plus an optional two-state mode. In
 * that mode each click flips IsActive within the limits set by CanActivate and CanDeActivate. It
 * also keeps a list of alternative contents, from which CurrentContentIndex chooses what is shown
 * as Content. On load, unset brushes are filled from application resources. Content is first
 * picked by a dispatcher callback queued at Loaded priority, and picked again whenever the index
 * changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Ralrarex.Visuals.Controls;

public partial class CustomButton : Button
{
    public static readonly DependencyProperty HoverBrushProperty =
        DependencyProperty.Register("HoverBrush", typeof(Brush), typeof(CustomButton));

    public static readonly DependencyProperty HoverOpacityProperty =
        DependencyProperty.Register("HoverOpacity", typeof(double), typeof(CustomButton), new PropertyMetadata(1d));

    public static readonly DependencyProperty PressedBrushProperty =
        DependencyProperty.Register("PressedBrush", typeof(Brush), typeof(CustomButton));

    public static readonly DependencyProperty PressedOpacityProperty =
        DependencyProperty.Register("PressedOpacity", typeof(double), typeof(CustomButton), new PropertyMetadata(1d));

    public static readonly DependencyProperty ContentCollectionProperty =
        DependencyProperty.Register(nameof(ContentCollection), typeof(ObservableCollection<object>),
            typeof(CustomButton), new PropertyMetadata(null));

    public static readonly DependencyProperty CurrentContentIndexProperty =
        DependencyProperty.Register(nameof(CurrentContentIndex), typeof(int), typeof(CustomButton),
            new PropertyMetadata(0, OnCurrentContentIndexChanged));

    public static readonly DependencyProperty IsTwoStateProperty =
        DependencyProperty.Register(nameof(IsTwoState), typeof(bool), typeof(CustomButton),
            new PropertyMetadata(false));

    /// <summary>
    /// Changed by OnClick only when IsTwoState is set; otherwise it keeps whatever value is
    /// assigned from outside.
    /// </summary>
    public static readonly DependencyProperty IsActiveProperty =
        DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(CustomButton),
            new PropertyMetadata(false));

    public static readonly DependencyProperty CanActivateProperty =
        DependencyProperty.Register(nameof(CanActivate), typeof(bool), typeof(CustomButton),
            new PropertyMetadata(true));

    public static readonly DependencyProperty CanDeActivateProperty =
        DependencyProperty.Register(nameof(CanDeActivate), typeof(bool), typeof(CustomButton),
            new PropertyMetadata(true));

    public static readonly DependencyProperty ToggelingBrushProperty =
        DependencyProperty.Register(nameof(ToggelingBrush), typeof(Brush), typeof(CustomButton));

    public CustomButton()
    {
        Loaded += OnLoaded;
        Click += OnClick;
        // Queued rather than called directly, so UpdateContent runs after InitializeComponent has
        // added the markup's items to ContentCollection.
        Dispatcher.BeginInvoke(DispatcherPriority.Loaded,
            new Action(() => { OnAllLoaded(); }));

        // Created per instance rather than as a metadata default, which would share one collection
        // across every button. The change handler is attached only to this first collection.
        ContentCollection = new ObservableCollection<object>();
        ContentCollection.CollectionChanged += ContentCollection_CollectionChanged;

        InitializeComponent();
    }

    public Brush HoverBrush
    {
        get => (Brush)GetValue(HoverBrushProperty);
        set => SetValue(HoverBrushProperty, value);
    }

    public double HoverOpacity
    {
        get => (double)GetValue(HoverOpacityProperty);
        set => SetValue(HoverOpacityProperty, value);
    }

    public Brush PressedBrush
    {
        get => (Brush)GetValue(PressedBrushProperty);
        set => SetValue(PressedBrushProperty, value);
    }

    public double PressedOpacity
    {
        get => (double)GetValue(PressedOpacityProperty);
        set => SetValue(PressedOpacityProperty, value);
    }

    public ObservableCollection<object> ContentCollection
    {
        get => (ObservableCollection<object>)GetValue(ContentCollectionProperty);
        set => SetValue(ContentCollectionProperty, value);
    }

    public int CurrentContentIndex
    {
        get => (int)GetValue(CurrentContentIndexProperty);
        set => SetValue(CurrentContentIndexProperty, value);
    }

    public bool IsTwoState
    {
        get => (bool)GetValue(IsTwoStateProperty);
        set => SetValue(IsTwoStateProperty, value);
    }

    public bool IsActive
    {
        get => (bool)GetValue(IsActiveProperty);
        set => SetValue(IsActiveProperty, value);
    }

    public bool CanActivate
    {
        get => (bool)GetValue(CanActivateProperty);
        set => SetValue(CanActivateProperty, value);
    }

    public bool CanDeActivate
    {
        get => (bool)GetValue(CanDeActivateProperty);
        set => SetValue(CanDeActivateProperty, value);
    }

    public Brush ToggelingBrush
    {
        get => (Brush)GetValue(ToggelingBrushProperty);
        set => SetValue(ToggelingBrushProperty, value);
    }


    /// <summary>
    /// Runs once. The fixed opacities replace any values set in markup, while brushes are filled
    /// only when null; a missing or non-brush resource leaves them null.
    /// </summary>
    private void OnLoaded(object sender, EventArgs e)
    {
        Loaded -= OnLoaded;

        Opacity = 0.75;

        HoverOpacity = 1;
        PressedOpacity = 1;

        if (HoverBrush == null)
            HoverBrush = Application.Current.Resources["Brush_Hover"] as Brush;

        if (PressedBrush == null)
            PressedBrush = Application.Current.Resources["DefaultPressedBrush"] as Brush;

        if (ToggelingBrush == null)
            ToggelingBrush = Application.Current.Resources["DefaultToggleActivationBrush"] as Brush;
    }

    private void OnClick(object sender, EventArgs e)
    {
        // Toggles only in two-state mode on an enabled button. For example, an active button with
        // CanDeActivate false stays active after a click.
        if (IsTwoState && IsEnabled)
        {
            if (IsActive && CanDeActivate)
            {
                IsActive = false;
            }
            else if (!IsActive && CanActivate)
            {
                IsActive = true;
            }
        }
    }

    private void OnAllLoaded()
    {
        UpdateContent();
    }

    private void ContentCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // NewStartingIndex is -1 for removals and resets, so only added or replaced items receive
        // the button's DataContext. That value is copied once, at that moment, and not tracked
        // afterwards.
        if (e.NewStartingIndex > -1 && ContentCollection[e.NewStartingIndex] is FrameworkElement fe) fe.DataContext = DataContext;
    }

    private void UpdateContent()
    {
        // An index outside the list, such as 2 with two items, leaves Content unchanged.
        if (CurrentContentIndex > -1 && CurrentContentIndex < ContentCollection.Count)
            Content = ContentCollection[CurrentContentIndex];
    }

    /// <summary>
    /// Fires only when the value actually changes, so reassigning the same index does not re-run
    /// UpdateContent.
    /// </summary>
    private static void OnCurrentContentIndexChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
        (obj as CustomButton)?.UpdateContent();
    }
}
