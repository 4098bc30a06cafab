/*
 * Animated on/off switch. Toggling IsChecked, by a mouse-up or by a binding, fires the property
 * callback. That callback sets the view model's current item name and slides the thumb between 0
 * and 17 units over 200 ms. The thumb moves only through the single TranslateTransform exposed as
 * ThumbTransform.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.Controls;

public partial class CheckControl : System.Windows.Controls.UserControl
{
    private readonly double _animationMs = 200;
    private readonly TranslateTransform _animationTransform = new TranslateTransform(0, 0);
    private readonly double _thumbXRange = 17;

    public static readonly DependencyProperty CheckedTextProperty = DependencyProperty.Register(nameof(CheckedText), typeof(string), typeof(CheckControl), new PropertyMetadata("ON"));
    public static readonly DependencyProperty UncheckedTextProperty = DependencyProperty.Register(nameof(UncheckedText), typeof(string), typeof(CheckControl), new PropertyMetadata("OFF"));
    public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(nameof(IsChecked), typeof(bool), typeof(CheckControl), new PropertyMetadata(false, PropertyChangedCallback));
    public static readonly DependencyProperty ThumbTransformProperty = DependencyProperty.Register(nameof(ThumbTransform), typeof(Transform), typeof(CheckControl));

    public CheckControl()
    {
        // The transform and the view model are both assigned before InitializeComponent.
        // ContentSelectorVm raises no change notification, so a value set later would not be seen
        // by existing bindings.
        ThumbTransform = _animationTransform;
        ContentSelectorVm = new ContentSelectorViewModel();
        InitializeComponent();
        // Sets the initial item name, since the callback does not run for the default false value.
        UpdateState();
    }

    public ContentSelectorViewModel ContentSelectorVm { get; }

    public string CheckedText
    {
        get => (string)GetValue(CheckedTextProperty);
        set => SetValue(CheckedTextProperty, value);
    }

    public string UncheckedText
    {
        get => (string)GetValue(UncheckedTextProperty);
        set => SetValue(UncheckedTextProperty, value);
    }

    public bool IsChecked
    {
        get => (bool)GetValue(IsCheckedProperty);
        set => SetValue(IsCheckedProperty, value);
    }

    public Transform ThumbTransform
    {
        get => (Transform)GetValue(ThumbTransformProperty);
        set => SetValue(ThumbTransformProperty, value);
    }

    /// <summary>
    /// Each call starts from an explicit From, so a toggle mid-slide jumps to the start point
    /// instead of reversing from the current position. BeginAnimation replaces any animation
    /// already running on X. The end value is held afterwards, overriding the base X that was reset
    /// to 0.
    /// </summary>
    private void AnimateState()
    {
        _animationTransform.X = 0;
        var da = new DoubleAnimation
        {
            EasingFunction = new PowerEase()
        };
        if (IsChecked)
        {
            da.From = 0;
            da.To = _thumbXRange;
            da.Duration = new Duration(TimeSpan.FromMilliseconds(_animationMs));
            da.AutoReverse = false;
            _animationTransform.BeginAnimation(TranslateTransform.XProperty, da);
        }
        else
        {
            da.From = _thumbXRange;
            da.To = 0;
            da.Duration = new Duration(TimeSpan.FromMilliseconds(_animationMs));
            da.AutoReverse = false;
            _animationTransform.BeginAnimation(TranslateTransform.XProperty, da);
        }
    }

    private void UpdateState()
    {
        // Picks the fixed names "ON" and "OFF" rather than the CheckedText or UncheckedText
        // values.
        ContentSelectorVm.CurrentItemName = IsChecked ? "ON" : "OFF";
    }

    private void CheckControl_PreviewMouseUp(object sender, MouseButtonEventArgs e)
    {
        IsChecked = !IsChecked;
    }

    private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs args)
    {
        if (args.Property.Name == nameof(IsChecked))
        {
            // UpdateState runs before AnimateState, so the selected content changes as the slide
            // begins.
            if (d is CheckControl cc)
            {
                cc.UpdateState();
                cc.AnimateState();
            }
        }
    }
}
