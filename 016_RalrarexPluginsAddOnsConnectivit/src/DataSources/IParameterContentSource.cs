using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using System.ComponentModel;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// Content source backed by a device parameter, with its device table entry and a switch for
    /// cyclic updating of its value.
    /// </summary>
    public interface IParameterContentSource : ITileContentSource, INotifyPropertyChanged, IHaveMetaData, IHaveSensor
    {
        /// <summary>
        /// Row of the device table that holds this parameter.
        /// </summary>
        IItemViewModel TableItem { get; }
        ICyclicUpdateSwitch CyclicUpdateSwitch { get; }

        /// <summary>
        /// Indicates whether this source is actively assignable to <see cref="Ralrarex.Common.Docking.LayoutDocumentTabViewModel"/> objects
        /// using <see cref="ContentSourceTreeViewModel"/>.
        /// <see langword="true"/> forces the source to be assignable, which allows to use this source as <see cref="InactiveDataSource"/>. /
        /// <see langword="false"/> hides the source from the list of assignable sources, and sets the <see cref="IsActive"/> property to false.
        /// From UI use <see cref="ContentSourceTreeViewModel.ActivateDataSource(ITileContentSource)"/> to test against actual <see cref="Ralrarex.Common.Docking.LayoutDocumentTabViewModel.FlatSourceCollection"/>. 
        /// </summary>
        bool InactiveSourceAssignable { get; }
    }
}
