/*
 * Defines a metadata flag fixed at true, plus metadata holding an integer order that is set once
 * at construction.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.MetaData
{
	public class DeferredWriteFlagMetaData : IMetaData<bool>
	{
		public bool Value { get; } = true;
	}
	public class DeferredWriteOrderMetaData : IMetaData<int>
	{
		public DeferredWriteOrderMetaData(int value)
		{
			Value = value;
		}

		public int Value { get; }
	}
}
