/*
 * WPF user control code-behind that adds no behavior; the constructor only loads the control's
 * XAML markup.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;

/// <summary>
/// Interaction logic for ProfinetConnectionParameterView.xaml
/// </summary>
public partial class ProfinetConnectionParameterView : UserControl
{
    public ProfinetConnectionParameterView()
    {
        // Generated from the XAML at build time; it loads the markup and hooks up any named
        // elements or event handlers declared there.
        InitializeComponent();
    }
}
