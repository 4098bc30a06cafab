/*
 * Reads a value from each kind of IODD data item, with the overload picked by item type. Integers
 * come back as long or ulong, and octet-string and composite items as raw bytes.
 */
using Ralrarex.Common.Import.IoLink.DataItem;
using System;

namespace Ralrarex.Common.Import.IoLink
{
    public interface IDataItemReader
    {
        byte[] Read( OctetStringItem item );
        long Read( IntegerItem item );
        ulong Read( UIntegerItem item );
        float Read( FloatItem item );
        string Read( StringItem item );
        bool Read( BooleanItem item );
        DateTime Read( TimeItem item );
        TimeSpan Read( TimeSpanItem item );
        byte[] Read( CompositeItem item );
    }
}
