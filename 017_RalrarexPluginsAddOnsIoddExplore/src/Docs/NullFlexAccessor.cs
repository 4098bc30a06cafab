/*
 * Implements an IFlexAccessor that ignores every write and returns an empty byte array on each
 * read.
 */
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Import.IoLink.DataItem;
using System;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs
{
    public class NullFlexAccessor : IFlexAccessor
    {
        public void WriteVariable(IDataItem item, byte[] data)
        {
        }

        public byte[] ReadVariable(IDataItem item) => Array.Empty<byte>();
    }
}
