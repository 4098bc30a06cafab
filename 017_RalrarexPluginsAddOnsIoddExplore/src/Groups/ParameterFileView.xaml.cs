/*
 * Code-behind for a WPF user control with no logic of its own.
 */
using Caliburn.Micro;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    /// <summary>
    /// Interaction logic for ParameterFileView.xaml
    /// </summary>
    public partial class ParameterFileView : UserControl
    {
        public ParameterFileView()
        {
            // Instantiates the markup's element tree, required before any named element is used.
            InitializeComponent();
        }
    }
}
