/*
 * Implements the data item accessor without any port. Typed reads return fixed values: zero for
 * numbers, true, "ABC", a zero-filled buffer, the current time and ten seconds. Typed writes do
 * nothing, and composite reads throw NotSupportedException. Two extra untyped members take a
 * DataItemBase: Read answers 2 for two specific indexes and null otherwise, and Write only logs.
 */
using System;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.Import.IoLink;
// ReSharper disable once InconsistentNaming
public class SimulatedDataItemReader : IDataItemAccessor
{
    private static readonly ILogger Logger = Logger<SimulatedDataItemReader>.Create();

    public byte[] Read(DataItem.OctetStringItem item)
    {
        // The buffer length follows the item's FixedLength, and every byte is zero.
        return new byte[item.FixedLength];
    }

    public void Write(DataItem.OctetStringItem item, byte[] value)
    {
    }

    public long Read(DataItem.IntegerItem item)
    {
        return 0;
    }

    public void Write(DataItem.IntegerItem item, long value)
    {
    }

    public ulong Read(DataItem.UIntegerItem item)
    {
        return 0;
    }

    public void Write(DataItem.UIntegerItem item, ulong value)
    {
    }

    public float Read(DataItem.FloatItem item)
    {
        return 0;
    }

    public void Write(DataItem.FloatItem item, float value)
    {
    }

    public string Read(DataItem.StringItem item)
    {
        return "ABC";
    }

    public void Write(DataItem.StringItem item, string value)
    {
    }

    public bool Read(DataItem.BooleanItem item)
    {
        return true;
    }

    public DateTime Read(DataItem.TimeItem item)
    {
        // This is local time and changes on every call.
        return DateTime.Now;
    }

    public TimeSpan Read(DataItem.TimeSpanItem item)
    {
        return TimeSpan.FromSeconds(10);
    }

    public byte[] Read(DataItem.CompositeItem item)
    {
        throw new NotSupportedException();
    }

    public void Write(DataItem.BooleanItem item, bool value)
    {
    }

    public void Write(DataItem.TimeItem item, DateTime value)
    {
    }

    public void Write(DataItem.TimeSpanItem item, TimeSpan value)
    {
    }

    /// <summary>
    /// The parent check runs first, so any child of parent 0x53 gets 2 whatever its own index. The
    /// result is a boxed int, not the item's declared type.
    /// </summary>
    public object? Read(DataItem.DataItemBase dataItem)
    {
        if (dataItem.ParentItem != null && dataItem.ParentItem.Index == 0x53) // Process Data Out
        {
            return 2;
        }

        if (dataItem.Index == 0x3B)
        {
            return 2; // Process Data In
        }

        return null;
    }

    /// <summary>
    /// Nothing is stored. A record item whose parent is not a RecordItem logs nothing at all.
    /// </summary>
    public void Write(DataItem.DataItemBase dataItem, object value)
    {
        if (dataItem.IsRecordItem)
        {
            if (dataItem.ParentItem is DataItem.RecordItem ri)
            {
                if (ri.IsSubIndexAccessSupported)
                {
                    Logger.Debug($"Write subindex {ri.Index} {dataItem.RecordInfo!.SubIndex} => {value}");
                }
                else
                {
                    Logger.Debug($"Write record {ri.Index} => {value}");
                }
            }
        }
        else
        {
            Logger.Debug($"Write variable {dataItem.Index} => {value}");
        }
    }
}
