using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex;

/// <summary>
/// The Flex Master info view class.
/// </summary>
public partial class FlexMasterInfoView : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FlexMasterInfoView"/> class.
    /// </summary>
    public FlexMasterInfoView()
    {
        // Loads the XAML-defined content; without this call the control stays empty.
        InitializeComponent();
    }
}
