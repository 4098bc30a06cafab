/*
 * An IODD parameter entry that combines identity, data item, metadata and a value editor with
 * range, unit, variable and parent-name display.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public interface IIoddParameterViewModel : IIoddItem, IHaveDataItem, IIdentity, IHaveValueEditor, IHaveMetaData
    {
        /// <summary>
        /// Hides an inherited Access member with a nullable one, so callers using this interface
        /// may get null.
        /// </summary>
        new Access? Access { get; }
        RangeInfo RangeInfo { get; }
        string Unit { get; }
        string ParentName { get; }
        bool ShowParentName { get; set; }
        ISensorVariable? Variable { get; }
    }
}
