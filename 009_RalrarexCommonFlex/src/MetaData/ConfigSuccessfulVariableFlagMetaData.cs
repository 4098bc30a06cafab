/*
 * Metadata flag whose Value is fixed at true.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.MetaData
{
	public class ConfigSuccessfulVariableFlagMetaData : IMetaData<bool>
	{
		public bool Value { get; } = true;
	}
}
