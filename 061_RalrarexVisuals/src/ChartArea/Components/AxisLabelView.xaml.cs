/*
 * Code-behind for an axis label control. It exposes an IsVertical dependency property, which
 * defaults to false. While the control is loaded, it listens for Enter on PART_RangeBox and pushes
 * the box's Text binding to its source right away. The Loaded and Unloaded handlers swap each
 * other, so the key handler is attached once for each load and detached again on unload.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Ralrarex.Visuals.ChartArea.Components;

public partial class AxisLabelView
{
  public static readonly DependencyProperty IsVerticalProperty = DependencyProperty.Register(nameof(IsVertical),
    typeof(bool),
    typeof(AxisLabelView),
    new PropertyMetadata(false));

  public AxisLabelView()
  {
    Loaded += AxisLabelView_Loaded;
    InitializeComponent();
  }

  public bool IsVertical
  {
    get => (bool)GetValue(IsVerticalProperty);
    set => SetValue(IsVerticalProperty, value);
  }

  private void AxisLabelView_Loaded(object sender, RoutedEventArgs e)
  {
    // Re-subscribing Loaded in the Unloaded handler lets a control that is removed and re-added
    // attach the key handler again without doubling it.
    Loaded -= AxisLabelView_Loaded;
    Unloaded += AxisLabelView_Unloaded;

    PART_RangeBox.KeyDown += OnKeyDown;
  }

  private void AxisLabelView_Unloaded(object sender, RoutedEventArgs e)
  {
    Unloaded -= AxisLabelView_Unloaded;
    Loaded += AxisLabelView_Loaded;

    PART_RangeBox.KeyDown -= OnKeyDown;
  }

  private static void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
  {
    if (e.Key != System.Windows.Input.Key.Enter)
    {
      return;
    }

    if (sender is TextBox textBox)
    {
      var property = TextBox.TextProperty;
      // The expression is null when Text has no binding, so the call is skipped. Otherwise Enter
      // commits the typed text without waiting for the TextBox to lose focus.
      var bindings = BindingOperations.GetBindingExpression(textBox, property);
      bindings?.UpdateSource();
    }
  }
}
