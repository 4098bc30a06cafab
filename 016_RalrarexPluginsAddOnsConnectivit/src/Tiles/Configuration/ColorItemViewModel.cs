/*
 * Wraps one fixed brush as a selectable color option; IsChecked raises a change notification on
 * every assignment, even when the value is unchanged.
 */
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration;

public class ColorItemViewModel : PropertyChangedBase
{
    private bool _isChecked;

    public ColorItemViewModel(System.Windows.Media.Brush brush)
    {
        Brush = brush;
    }

    public System.Windows.Media.Brush Brush { get; }

    public bool IsChecked
    {
        get => _isChecked;
        set
        {
            _isChecked = value;
            NotifyOfPropertyChange();
        }
    }
}
