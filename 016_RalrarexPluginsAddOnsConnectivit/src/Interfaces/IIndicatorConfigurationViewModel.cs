/*
 * Configuration of an indicator: persistent and change-notifying, it carries a cyclic update
 * setting and exposes its settings as grouped sub-configuration items.
 */
using Ralrarex.Common.ViewModels;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Visuals.UserControls.ViewModels;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface IIndicatorConfigurationViewModel : IPersistentObjectViewModel, IHavePersistentData, INotifyPropertyChanged, ICanHaveCyclicUpdateConfiguration
    {
        ObservableCollection<GroupViewModel<IndicatorSubConfigurationItemBase>> Items { get; }
    }
}
