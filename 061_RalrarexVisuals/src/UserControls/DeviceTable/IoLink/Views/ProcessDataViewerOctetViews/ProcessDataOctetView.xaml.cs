/*
 * Code-behind for an OctetBaseView subclass that builds its XAML content and gives the base class
 * its OctetOverViewContainer element.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.Views.ProcessDataViewerOctetViews;

public partial class ProcessDataOctetView : OctetBaseView
{
    public ProcessDataOctetView()
    {
        InitializeComponent();
    }

    protected override FrameworkElement GetOverViewContainer() => OctetOverViewContainer;
}
