/*
 * A tab item for picking an indicator, holding named, lazily created candidates, the chosen item
 * and the resulting indicator.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    public interface IIndicatorSelectionViewModel : INotifyPropertyChanged, ITabItem
    {
        ICollection<KeyValuePair<string, Lazy<IIndicatorViewModel>>> IndicatorItems { get; }
        Lazy<IIndicatorViewModel> SelectedIndicatorItem { get; set; }
        IIndicatorViewModel SelectedIndicator { get; }
        /// <summary>
        /// Fills the candidates for a source; an optional indicator can be passed to preselect.
        /// </summary>
        void Init(ITileContentSource source, IIndicatorViewModel preselectedIndicator = null);
    }
}
