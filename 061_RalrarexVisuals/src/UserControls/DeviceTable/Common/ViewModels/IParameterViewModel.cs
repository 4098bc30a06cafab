/*
 * Describes a device parameter row in the table. Beyond the base item, it joins the data item,
 * identity, value editor and metadata contracts. It adds read/write access, an allowed range, a
 * unit and a nullable sensor variable. ParentName is paired with ShowParentName, a flag that
 * callers can set.
 */
using System.ComponentModel;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels
{
    public interface IParameterViewModel : IItemViewModel, INotifyPropertyChanged,
                                           IHaveDataItem,
                                           IIdentity,
                                           IHaveValueEditor,
                                           IHaveMetaData
    {
        /// <summary>
        ///     Read/write access of parameter.
        /// </summary>
        Access Access { get; }

        /// <summary>
        ///     Allowed range of the value
        /// </summary>
        RangeInfo RangeInfo { get; }

        /// <summary>
        ///     Unit of the value
        /// </summary>
        string Unit { get; }
        string ParentName { get; }

        bool ShowParentName { get; set; }

        ISensorVariable? Variable { get; }
    }
}
