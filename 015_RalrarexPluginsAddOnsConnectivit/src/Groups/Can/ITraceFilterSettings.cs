/*
 * Supplies a nullable filter string and announces its changes through PropertyChanged.
 */
using System.ComponentModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    public interface ITraceFilterSettings : INotifyPropertyChanged
    {
        string? FilterString { get; }
    }
}
