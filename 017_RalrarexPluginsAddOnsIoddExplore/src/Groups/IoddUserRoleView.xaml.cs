/*
 * WPF user control code-behind adding nothing beyond its XAML markup.
 */
using Caliburn.Micro;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    /// <summary>
    /// Interaction logic for IoddUserRoleView.xaml
    /// </summary>
    public partial class IoddUserRoleView : UserControl
    {
        public IoddUserRoleView()
        {
            // Loads the XAML-declared elements; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
