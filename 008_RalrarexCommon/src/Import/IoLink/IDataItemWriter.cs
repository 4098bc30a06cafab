/*
 * Writes a value into each kind of IODD data item through typed overloads that mirror
 * IDataItemReader. CompositeItem has a read overload there but no write overload here.
 */
using Ralrarex.Common.Import.IoLink.DataItem;
using System;

namespace Ralrarex.Common.Import.IoLink
{
    public interface IDataItemWriter
    {
        void Write( OctetStringItem item, byte[] value );
        void Write( IntegerItem item, long value );
        void Write( UIntegerItem item, ulong value );
        void Write( FloatItem item, float value );
        void Write( StringItem item, string value );
        void Write( BooleanItem item, bool value );
        void Write( TimeItem item, DateTime value );
        void Write( TimeSpanItem item, TimeSpan value );
    }
}
