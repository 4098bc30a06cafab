/*
 * Code-behind for a WPF user control whose whole content lives in XAML.
 */
using Caliburn.Micro;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    /// <summary>
    /// Interaction logic for NetworkProfilesGroupView.xaml
    /// </summary>
    public partial class NetworkProfilesGroupView : UserControl
    {
        public NetworkProfilesGroupView()
        {
            // Creates the elements declared in the markup; nothing else happens here.
            InitializeComponent();
        }
    }
}
