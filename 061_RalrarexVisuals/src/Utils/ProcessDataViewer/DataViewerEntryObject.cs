/*
 * Builds one row of the process data viewer from a device menu item. The constructor reads each
 * value from the item's metadata, directly or from its data item, and uses the data type, bit
 * length, scaling and display format to build a display format handler. That handler is only used
 * to create the Range. Octet is left empty here; ProcessDataItemGenerator assigns it after
 * construction.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Import.IoLink.UserInterface;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;
using ScalingMetaData = Ralrarex.Common.MetaData.ScalingMetaData;
using UnitMetaData = Ralrarex.Common.MetaData.UnitMetaData;

namespace Ralrarex.Visuals.Utils.ProcessDataViewer;

public class DataViewerEntryObject
{
    public DataViewerEntryObject(IMenuItem menuItem, IDisplayFormatHandlerFactory displayFormatHandlerFactory)
    {
        MenuItem = menuItem;

        // Each lookup reads the item's own metadata or falls back to its data item. Scaling and
        // unit can come back null and are checked before use.
        var dataTypeMetaData = menuItem.GetMetaDataValueDirectlyOrFromDataItem<DataTypeMetaData, DataType>();
        var bitLengthMetaData = menuItem.GetMetaDataValueDirectlyOrFromDataItem<BitLengthMetaData, int>();
        var scalingMetaData = menuItem.GetMetaDataValueDirectlyOrFromDataItem<ScalingMetaData, Scaling>();
        var unitMetaData = menuItem.GetMetaDataValueDirectlyOrFromDataItem<UnitMetaData, IUnit>();
        Unit = unitMetaData?.Abbreviation;

        // Only the first declared display format is kept. A Number format is used when the item
        // declares none.
        var displayFormatMetaData =
            menuItem.GetMetaDataValueDirectlyOrFromDataItem<DisplayFormatsMetaData, IEnumerable<DisplayFormat>>()?.FirstOrDefault() ??
            new DisplayFormat(DisplayFormatType.Number);
        // This must be set before CreateDisplayFormatHandler runs, because that method reads the
        // DisplayFormat property rather than taking it as a parameter.
        DisplayFormat = displayFormatMetaData;

        var displayFormatHandler = CreateDisplayFormatHandler(bitLengthMetaData, displayFormatHandlerFactory,
            scalingMetaData, dataTypeMetaData);

        Id = menuItem.UniqueId;
        Size = bitLengthMetaData;
        SubIndex = menuItem.GetMetaDataValueDirectlyOrFromDataItem<SubIndexMetaData, int>();
        Name = menuItem.Name;
        BitOffset = menuItem.GetMetaDataValueDirectlyOrFromDataItem<BitOffsetMetaData, int>();
        var dataItem = menuItem.GetDataItem();
        // A real range needs a data item to read limits from. Items without one get
        // UnknownRangeInfo instead.
        Range = dataItem != null
            ? RangeInfo.Create(dataItem, displayFormatHandler, unitMetaData)
            : new UnknownRangeInfo();
        Description = menuItem.GetMetaDataValueDirectlyOrFromDataItem<DescriptionMetaData, string>();
        DataType = dataTypeMetaData;
        Scaling = scalingMetaData;
    }


    public string Id { get; set; }
    public int BitOffset { get; }
    public DataType DataType { get; }
    public string Unit { get; private set; }
    public DisplayFormat DisplayFormat { get; }
    public string Description { get; }
    public string Name { get; }
    /// <summary>
    /// Settable because ProcessDataItemGenerator fills it in once it knows the whole process data
    /// length.
    /// </summary>
    public OctetUsage Octet { get; set; }
    public RangeInfo Range { get; }
    public int Size { get; }
    public int SubIndex { get; }
    public Scaling Scaling { get; }
    public IMenuItem MenuItem { get; }

    /// <summary>
    /// Picks a factory method by data type. Float and Double share one handler, and any other data
    /// type leaves the result null. Without scaling metadata, gradient 1 and offset 0 are used, so
    /// values pass through unchanged.
    /// </summary>
    private IDisplayFormatHandler CreateDisplayFormatHandler(int bitLength,
        IDisplayFormatHandlerFactory displayFormatHandlerFactory, Scaling scaling, DataType dataTypeMeta)
    {
        var scalingHandler = scaling is not null
            ? new ScalingHandler(scaling.Gradient, scaling.Offset)
            : new ScalingHandler(1m, 0m);

        // The factory takes a collection of formats, so the single chosen format is wrapped in a
        // one-element array.
        var displayFormats = new[]
        {
            DisplayFormat
        };
        IDisplayFormatHandler displayFormatHandler = null;

        switch (dataTypeMeta)
        {
            case DataType.Boolean:
                displayFormatHandler = displayFormatHandlerFactory.CreateForBoolean(displayFormats);
                break;
            case DataType.Integer:
                displayFormatHandler =
                    displayFormatHandlerFactory.CreateForInteger(scalingHandler, displayFormats, bitLength);
                break;
            case DataType.UInteger:
                displayFormatHandler =
                    displayFormatHandlerFactory.CreateForUInteger(scalingHandler, displayFormats, bitLength);
                break;
            case DataType.Float:
            case DataType.Double:
                displayFormatHandler = displayFormatHandlerFactory.CreateForFloat(scalingHandler, displayFormats);
                break;
        }

        return displayFormatHandler;
    }
}
