/*
 * Code-behind for a WPF user control with no logic of its own beyond loading its XAML-defined
 * layout.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;

/// <summary>
/// Interaction logic for IpAddressConnectionParameterView.xaml
/// </summary>
public partial class IpAddressConnectionParameterView : UserControl
{
    public IpAddressConnectionParameterView()
    {
        // Loads and builds the element tree described in the paired XAML file.
        InitializeComponent();
    }
}
