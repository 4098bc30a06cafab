/*
 * Picks the range description shown for a sensor variable in a flex record. A declared range comes
 * first. String variables without one get a length and encoding limit, and everything else gets an
 * unknown range.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;
using System.Text;

namespace Ralrarex.Visuals.UserControls.Flex
{
    public static class FlexRangeInfoHelper
    {
        public static RangeInfo GetRangeInfo(ISensorVariable variable)
        {
            return variable.Item.Range != null ? RangeInfo.Create(variable.Item.Range, (ScalingHandler)null) : (variable is ISensorVariable<string> ? FlexRangeInfoHelper.GetStringRangeInfo(variable) : new UnknownRangeInfo());
        }

        private static RangeInfo GetStringRangeInfo(ISensorVariable variable)
        {
            Encoding valueOrDefault = variable.Item.GetValue<StringEncodingMetaData, Encoding>();
            if (valueOrDefault == null)
                return new UnknownRangeInfo();
            // Counts whole bytes only: a BitLength of 80 gives 10, and 84 also gives 10 because
            // integer division drops the leftover bits.
            int maxSize = variable.Item.BitLength / 8;
            StringItem.EncodingEnum encoding = StringItem.EncodingEnum.NotSpecified;
            // Encodings other than UTF-8 and ASCII stay NotSpecified.
            if (object.Equals(valueOrDefault, Encoding.UTF8))
                encoding = StringItem.EncodingEnum.UTF8;
            else if (object.Equals(valueOrDefault, Encoding.ASCII))
                encoding = StringItem.EncodingEnum.ASCII;
            return new StringRangeInfo(maxSize, encoding);
        }
    }
}
