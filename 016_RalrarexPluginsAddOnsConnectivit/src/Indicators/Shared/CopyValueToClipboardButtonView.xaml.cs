/*
 * WPF user control whose content and behavior are all declared in its paired XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public partial class CopyValueToClipboardButtonView : UserControl
    {
        #region Constructors

        public CopyValueToClipboardButtonView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
