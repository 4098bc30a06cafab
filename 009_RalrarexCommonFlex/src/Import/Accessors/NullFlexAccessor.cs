/*
 * Discards every write and answers every read with an empty, non-null byte array.
 */
using System;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Flex.Import.Accessors
{
    public class NullFlexAccessor : IFlexAccessor
	{
		public void WriteVariable(IDataItem item, byte[] data)
		{
		}

		public byte[] ReadVariable(IDataItem item)
		{
			return Array.Empty<byte>();
		}
	}
}
