/*
 * AutoMapper value converter from a V1_0_1 AbstractValueT to a V1_1_3 AbstractVariableT; it
 * ignores both arguments and always returns a new, empty VariableT.
 */
using AutoMapper;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using AbstractValueT = Ralrarex.Common.Import.IoLink.Loader.V1_0_1.AbstractValueT;

namespace Ralrarex.Common.Import.IoLink.Loader
{
	internal class StdDirectParameterRefConverter : IValueConverter<AbstractValueT, AbstractVariableT>
	{
		public AbstractVariableT Convert(AbstractValueT sourceMember, ResolutionContext context)
		{
			return new VariableT();
		}
	}
}
