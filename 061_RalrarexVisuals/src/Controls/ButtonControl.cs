/*
 * Sizes and lays out a composite button. On first load, and again whenever Size changes, Update
 * reads a width and height from resources chosen by Size and arranges the named parts according to
 * whether an Icon is set. Command, Icon and Text are plain dependency properties with no change
 * callback of their own, for the control's markup bindings to read.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Ralrarex.Visuals.Controls;

public partial class ButtonControl : UserControl
{
    public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(System.Windows.Input.ICommand), typeof(ButtonControl), new PropertyMetadata(null));

    public static readonly DependencyProperty IconProperty = DependencyProperty.Register(nameof(Icon), typeof(Geometry), typeof(ButtonControl), new PropertyMetadata(null));
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(ButtonControl), new PropertyMetadata(null));
    /// <summary>
    /// Only this registration attaches PropertyChangedCallback, so changes to Size are what re-run
    /// Update through it.
    /// </summary>
    public static readonly DependencyProperty SizeProperty = DependencyProperty.Register(nameof(Size), typeof(ButtonSizeEnum), typeof(ButtonControl), new PropertyMetadata(ButtonSizeEnum.Default, PropertyChangedCallback));

    public enum ButtonSizeEnum
    {
        Default,
        Large
    }


    public ButtonControl()
    {
        InitializeComponent();
        Loaded += ButtonControl_Loaded;
        Unloaded += ButtonControl_Unloaded;
    }

    public System.Windows.Input.ICommand Command
    {
        get => (System.Windows.Input.ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public Geometry Icon
    {
        get => (Geometry)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public ButtonSizeEnum Size
    {
        get => (ButtonSizeEnum)GetValue(SizeProperty);
        set => SetValue(SizeProperty, value);
    }

    /// <summary>
    /// FindResource throws if a key is missing, and the cast needs each resource to be a double. A
    /// Size outside the two enum members leaves Width and Height untouched. With no Icon, the
    /// content and the text are centred and the icon is collapsed; with an Icon, both align left
    /// beside the visible icon.
    /// </summary>
    private void Update()
    {
        if (Size == ButtonSizeEnum.Default)
        {
            Width = (double)FindResource("Default_Width");
            Height = (double)FindResource("Default_Height");
        }
        else if (Size == ButtonSizeEnum.Large)
        {
            Width = (double)FindResource("Large_Width");
            Height = (double)FindResource("Large_Height");
        }

        PART_Button.HorizontalContentAlignment = Icon == null ? HorizontalAlignment.Center : HorizontalAlignment.Left;

        PART_Icon.Visibility = Icon == null ? Visibility.Collapsed : Visibility.Visible;

        PART_Text.HorizontalAlignment = Icon == null ? HorizontalAlignment.Center : HorizontalAlignment.Left;
    }

    private void ButtonControl_Loaded(object sender, RoutedEventArgs e)
    {
        // Unsubscribing here makes the Loaded path run Update only on the first load.
        Loaded -= ButtonControl_Loaded;

        Update();
    }

    private void ButtonControl_Unloaded(object sender, RoutedEventArgs e)
    {
        // Detaches both handlers, so a later reload does not run Update again through Loaded.
        Loaded -= ButtonControl_Loaded;
        Unloaded -= ButtonControl_Unloaded;
    }

    private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs args)
    {
        if (args.Property.Name == nameof(Size) ||
            args.Property.Name == nameof(Icon))
        {
            (d as ButtonControl)?.Update();
        }
    }
}
