/*
 * Code-behind for a WPF user control whose constructor only loads the paired XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.CanSafety
{
  public partial class CanOpenSrdoTraceView : UserControl
  {
    public CanOpenSrdoTraceView() => InitializeComponent();
  }
}
